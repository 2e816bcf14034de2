/*
 * Switches this floor's 2D collider off so the player can pass down through it. While the player
 * has a desired position, the collider goes off when the player is past the pivot and aiming below
 * the floor, or when the player's feet are more than one unit under its top edge.
 */
using UnityEngine;

public class PhantomFloor : MonoBehaviour 
{

	public bool stairsPointingLeft = true;
	private PlayerController _playerController = null;
	
	// Use this for initialization
	void Start () 
	{
		_playerController = Player.GetLocalPlayer().gameObject.GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool shouldBeDisabled = false;
		
		if(_playerController.desiredPosition != Vector2.zero)
		{
			float leftEdge = renderer.bounds.min.x;
			float rightEdge = renderer.bounds.max.x;
			float topEdge = renderer.bounds.max.y;
			
			// The pivot lies halfway between the object's x and the edge on the stairs side: with
			// x at 0, a right edge at 4 and stairs pointing left, the pivot is 2.
			float pivotPoint = transform.position.x + ( (stairsPointingLeft? rightEdge : leftEdge) - transform.position.x )/2;
			
			
			if(stairsPointingLeft? _playerController.transform.position.x > pivotPoint :   _playerController.transform.position.x < pivotPoint )
			{
				if(_playerController.desiredPosition.y < transform.position.y )
				{
					shouldBeDisabled = true;
				}
			}
			
			if(_playerController.renderer.bounds.min.y  < topEdge - 1f)
			{
				shouldBeDisabled = true;
			}
		}
		
		
		if(shouldBeDisabled && collider2D.enabled)
		{
			collider2D.enabled = false;
		}
		else if(!shouldBeDisabled && !collider2D.enabled)
		{
			collider2D.enabled = true;
		}
	}
}
