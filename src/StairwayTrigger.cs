/*
 * Holds serialized top and bottom points for a stairway; clicking it only logs a message.
 */
using UnityEngine;

public class StairwayTrigger : MonoBehaviour
{
	[SerializeField]
	private Transform topPosition;
	[SerializeField]
	private Transform bottomPosition;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	void OnMouseDown()
	{
		Debug.Log("Hey stairway");
	}
}
