/*
 * GUIText option that turns red on hover, goes back to its original colour on exit, and logs its
 * name when clicked while it is listed in SelectableGUIObjects.
 */
using UnityEngine;

public class DialogueOption : SelectableGUIObject 
{
	private GUIText m_GuiText = null;
	private Color m_OriginalColor = Color.black;
	
	void Awake () 
	{
		m_GuiText = GetComponent<GUIText>();
		m_OriginalColor = m_GuiText.color;
	}

	protected override void OnMouseEnter()
	{
		base.OnMouseEnter();
		m_GuiText.color = Color.red;	
	}

	protected override void OnMouseExit()
	{
		base.OnMouseExit();
		m_GuiText.color = m_OriginalColor;
	}
	
	void OnMouseDown()
	{
		if(SelectableGUIObjects.Contains(this))
		{	
			Debug.Log("Selected: " + gameObject.name);
		}
	}

}
