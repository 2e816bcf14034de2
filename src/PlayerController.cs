using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Walks the player to the clicked point or to the hovered object, which is selected once it is in
/// reach. Dialogues, the mini game and cut scenes turn it off.
/// </summary>
public class PlayerController : MonoBehaviour 
{
	public static List<SelectableObjectBase> HoveredObjects = new List<SelectableObjectBase>();

	// Vector2.zero while there is no target.
	public Vector2 desiredPosition = Vector2.zero;
	[SerializeField] private float m_WalkSpeed = 4f;
	private SelectableObjectBase m_Target = null;

	void Awake()
	{
		// Objects hovered in a level that has since been unloaded are forgotten.
		HoveredObjects.Clear();
		GetComponent<CharacterController2D>().triggerEntered += OnCharacterTriggerEnter;
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			m_Target = HoveredObjects.Count > 0 ? HoveredObjects[0] : null;
			desiredPosition = m_Target != null ? m_Target.transform.position : Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		if(desiredPosition == Vector2.zero)
		{
			return;
		}

		Vector2 toTarget = desiredPosition - (Vector2) transform.position;
		float step = m_WalkSpeed * Time.deltaTime;
		Vector2 next = toTarget.magnitude <= step ? desiredPosition : (Vector2) transform.position + toTarget.normalized * step;
		transform.position = new Vector3(next.x, next.y, transform.position.z);
		if(next == desiredPosition)
		{
			desiredPosition = Vector2.zero;
		}

		// The target is selected as soon as the step brings it in reach.
		if(m_Target != null && m_Target.IsInSelectableDistance(transform.position))
		{
			desiredPosition = Vector2.zero;
			Player player = GetComponent<Player>();
			if(m_Target.CanBeSelectedBy(player))
			{
				m_Target.OnSelectedByPlayer(player);
			}
			m_Target = null;
		}
	}

	/// <summary>
	/// Walking into an enabled dialogue trigger opens its dialogue and stops the walk.
	/// </summary>
	void OnCharacterTriggerEnter(Collider2D _collider)
	{
		DialogueTrigger trigger = _collider.GetComponent<DialogueTrigger>();
		if(enabled && trigger != null && trigger.enabled && trigger.dialogHud != null)
		{
			enabled = false;
			desiredPosition = Vector2.zero;
			trigger.dialogHud.gameObject.SetActive(true);
		}
	}
}
