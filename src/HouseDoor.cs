using UnityEngine;

public class HouseDoor : MonoBehaviour 
{
	private SpriteRenderer m_DoorSpriteRenderer = null;
	// Use this for initialization
	void Start () 
	{
		m_DoorSpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnMouseEnter()
	{
		m_DoorSpriteRenderer.enabled = true;
	}

	void OnMouseExit()
	{
		m_DoorSpriteRenderer.enabled = false;
	}

	void OnMouseDown()
	{
		// A click enters the house whatever the hover state.
		FindObjectOfType<Player>().EnterHouse();
	}
}
