using UnityEngine;


/// <summary>
/// this is an ugly hack to free us of having to check if our colliders isTrigger == false
/// </summary>
public class CC2DTriggerHelper : MonoBehaviour
{
	CharacterController2D _parentCharacterController;
	
	
	/// <summary>
	/// Must be called before any trigger event reaches this object, or forwarding hits a null
	/// parent.
	/// </summary>
	public void setParentCharacterController( CharacterController2D parentCharacterController )
	{
		_parentCharacterController = parentCharacterController;
	}
	
	
	#region MonoBehaviour
	
	void OnTriggerEnter2D( Collider2D col )
	{
		// Only trigger colliders are passed on to the parent controller.
		if( col.isTrigger )
			_parentCharacterController.OnTriggerEnter2D( col );
	}
	
	
	void OnTriggerStay2D( Collider2D col )
	{
		if( col.isTrigger )
			_parentCharacterController.OnTriggerStay2D( col );
	}
	
	
	void OnTriggerExit2D( Collider2D col )
	{
		if( col.isTrigger )
			_parentCharacterController.OnTriggerExit2D( col );
	}

	#endregion


}
