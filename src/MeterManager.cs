/*
 * Draws two vertical meters with immediate-mode GUI each frame: the local player's Insanity
 * percentage on the left and Firedness percentage on the right, each with an icon above it. Awake
 * caches both components from the local player, so that player must exist before this component
 * wakes. OnGUI sizes everything from the screen height and the empty texture's aspect ratio, then
 * DrawStatusBar fills each bar from the bottom up.
 */
using UnityEngine;

public class MeterManager : MonoBehaviour
{
	public Texture2D emptyTex;
	public Texture2D fullTex;
	public Texture2D firedTex;
	public Texture2D angryTex;
	public Texture2D happyTex;

	Insanity insanity;
	Firedness firedness;

	public GUIStyle style;


	void Awake()
	{
		this.insanity = Player.GetLocalPlayer().GetComponent<Insanity>();
		this.firedness = Player.GetLocalPlayer().GetComponent<Firedness>();
	}

	void OnGUI()
	{
		// Bar height is two-thirds of the screen height, capped at 600 pixels, so a 720-pixel
		// screen gives 480.
		var maxSize = Mathf.Min(600, Screen.height / 1.5f);
		var ratio = (float) emptyTex.width / emptyTex.height;
		var size = new Vector2(ratio * maxSize, maxSize);

		var iconSize = size.x * 1.5f;
		var iconVOffset = iconSize * angryTex.height / angryTex.width;

		var leftPos = new Vector2(size.x*1.5f, Screen.height/2f - maxSize/2);
		this.DrawStatusBar(leftPos, size, insanity.GetPercent());
		GUI.Box(new Rect(leftPos.x + size.x/2 - iconSize/2, leftPos.y - iconVOffset, iconSize, iconVOffset), angryTex, style);
		
		var rightPos = new Vector2(Screen.width - size.x*2.5f, Screen.height/2f - maxSize/2);
		this.DrawStatusBar(rightPos, size, firedness.GetPercent());
 
		iconSize = size.x*3.0f;
		iconVOffset = iconSize * firedTex.height / firedTex.width;
		GUI.Box(new Rect(rightPos.x + size.x/2 - iconSize/2, rightPos.y - iconVOffset, iconSize, iconVOffset), firedTex, style);
	}

	private void DrawStatusBar(Vector2 pos, Vector2 size, float percentFilled)
	{
		GUI.BeginGroup(new Rect(pos.x, pos.y, size.x, size.y));
 
		// Draw background
		GUI.Box(new Rect(0, 0, size.x, size.y), emptyTex, style);
 
		// Draw the filled-in part
		var marginV = Mathf.Floor(size.y * 0.025f); // keep margins
		var filledHeight = Mathf.Floor(size.y * Mathf.Clamp01(percentFilled));

		// this sets the origin of the drawn texture to be the bottom.
		// colors the stuff closer to max health to be more "red"
		GUI.BeginGroup(new Rect(0, Mathf.Max(0, size.y - filledHeight - marginV), size.x, filledHeight));
		// The tint moves from green when the bar is empty to red when it is full; it is reset to
		// white afterwards so later GUI draws stay untinted.
		GUI.contentColor = Color.Lerp(Color.green, Color.red, percentFilled);
		GUI.Box(new Rect(0, 0, size.x, size.y), fullTex, style);
		GUI.contentColor = Color.white;
		GUI.EndGroup();
		GUI.EndGroup();
	}

	void Update()
	{
	}
}
