using UnityEngine;
using System.Collections.Generic;

/*
 * Defines a base class for all objects that are selectable... sorry for the horrible name :(
 */
public abstract class SelectableObjectBase : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;
	private Color origColor;
	public bool isHovered = false;
 
	// this is the horizontal range within which someone can select this object
	// some objects may be selectable only from a certain distance away
	public float maxSelectDistance = 1.0f;
 
	public abstract bool CanBeSelectedBy(Player _player);
 
	// alerts the object it has been selected, so it can run its Action(s)
	public abstract void OnSelectedByPlayer(Player _player);
 
	// important to make this virtual and make calls to this method via base.Awake()
	// or awake isn't called in derived class
	public virtual void Awake() {
		this.spriteRenderer = GetComponent<SpriteRenderer>();
	}
 
	/// <summary>
	/// Unity calls this every frame while hovered, so an object that stops being selectable loses
	/// its highlight at once.
	/// </summary>
	void OnMouseOver() {
		if (!this.CanBeSelectedBy(Player.GetLocalPlayer()))
			OnMouseExit();
	}
 
	// this just changes the UI to reflect the state that the object is able to be selected
	private void OnMouseEnter() {
		if (this.CanBeSelectedBy(Player.GetLocalPlayer())) {
			if (!PlayerController.HoveredObjects.Contains(this)) PlayerController.HoveredObjects.Add(this);
 
			// render a darker blue while hovered
			origColor = spriteRenderer != null ? spriteRenderer.color : Color.white;
			spriteRenderer.color = new Color(origColor.r, origColor.g, origColor.b * 0.75f);
 
			isHovered = true;
		}
	}
 
	// when mouse leaves, restore color
	private void OnMouseExit() {
		// Only restore when a tint was applied; otherwise origColor was never saved.
		if (isHovered) ClearHover();
	}
 
	public void ClearHover() {
		PlayerController.HoveredObjects.Remove(this);
		spriteRenderer.color = origColor;
		isHovered = false;
	}
 
	public bool IsInSelectableDistance(Vector3 pt) {
		float xDist = Mathf.Abs(pt.x - transform.position.x);
		float yDist = Mathf.Abs(pt.y - transform.position.y);
		// Both axes must be in range; with maxSelectDistance 1, a point 0.8 across and 1.5 up is
		// selectable.
		return xDist <= maxSelectDistance && yDist <= 2f; //temporarily increased selection range vertically
	}
}
