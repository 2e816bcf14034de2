/*
 * Moves the character with a NavMeshAgent toward the point under a left click. Every frame it pins
 * the transform to z = 0 with no rotation. The animator's Speed follows the agent's horizontal
 * speed, and the sprite flips whenever horizontal velocity points against facingRight.
 */
using UnityEngine;

public class PlayerNavMeshAgent : MonoBehaviour 
{
	NavMeshAgent m_navMeshAgent;
	Animator m_animator;
	
	public bool facingRight = true;
	
	void Start () 
	{
		m_navMeshAgent = GetComponent<NavMeshAgent>();
		m_animator = GetComponent<Animator>();

	}
	
	void Update () 
	{
	    if(Input.GetMouseButtonDown(0)) {
			Vector3 _mouseLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// ScreenToWorldPoint keeps the camera's depth, so z is reset to put the destination on
			// the 2D plane.
			_mouseLocation.z = 0;
			m_navMeshAgent.SetDestination(_mouseLocation);
		}
		
		transform.rotation = Quaternion.identity;
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		
		m_animator.SetFloat("Speed", Mathf.Abs(m_navMeshAgent.velocity.x));
		
		// Zero horizontal velocity leaves the facing unchanged.
		if((facingRight == true && m_navMeshAgent.velocity.x < 0)||
		   (facingRight == false && m_navMeshAgent.velocity.x > 0)) {
			FlipOrientation();
		}
	}
	
	void FlipOrientation() 
	{
		facingRight = !facingRight;
		Vector3 _newScale = transform.localScale;
		_newScale.x *= -1;
		transform.localScale = _newScale;		
	}
	
}
