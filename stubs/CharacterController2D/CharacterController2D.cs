// Small replacement for the outside 2D character controller library, which no registry serves: only
// the members the scripts call. It raises an event for each trigger message that its child's
// CC2DTriggerHelper passes on.
using System;
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
	public event Action<Collider2D> triggerEntered;
	public event Action<Collider2D> triggerStayed;
	public event Action<Collider2D> triggerExited;

	void Awake()
	{
		GetComponentInChildren<CC2DTriggerHelper>().setParentCharacterController(this);
	}

	public void OnTriggerEnter2D(Collider2D _collider)
	{
		if(triggerEntered != null)
		{
			triggerEntered(_collider);
		}
	}

	public void OnTriggerStay2D(Collider2D _collider)
	{
		if(triggerStayed != null)
		{
			triggerStayed(_collider);
		}
	}

	public void OnTriggerExit2D(Collider2D _collider)
	{
		if(triggerExited != null)
		{
			triggerExited(_collider);
		}
	}
}
