/*
 * Keeps a shared static list of GUI objects under the mouse: entering adds the object once, and
 * leaving removes it; subclasses may override both handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SelectableGUIObject : MonoBehaviour
{
	public static List<SelectableGUIObject> SelectableGUIObjects = new List<SelectableGUIObject>();

	protected virtual void OnMouseEnter() 
	{
		if (!SelectableGUIObjects.Contains(this)) 
		{
			Debug.Log("Entering GUI Object: " + gameObject);
			SelectableGUIObjects.Add(this);
		}
	}

	protected virtual void OnMouseExit() 
	{
		Debug.Log("Leaving GUI Object: " + gameObject);
		SelectableGUIObjects.Remove(this);
	}
}
