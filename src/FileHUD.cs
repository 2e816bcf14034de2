/*
 * Timed message bar. NoFile or GotFile sets the text and calls Show, which enables the component
 * and restarts the countdown. Update then hides the bar once the countdown runs out.
 */
using UnityEngine;

public class FileHUD : MonoBehaviour 
{

	public Texture2D backgroundTex = null;
	public GUIStyle style = new GUIStyle();
	
	public string noFileText = "No file there";
	public string gotFileText = "Obtained the file";
	private string curText = string.Empty;
	
	public float visibleTime = 2f;
	private float visibleTimeRemaining = 0f;
	

	void Update () 
	{
		visibleTimeRemaining -= Time.deltaTime;
		
		// A disabled component gets no Update or OnGUI calls, so the message disappears and the
		// countdown stops until the next Show.
		if(enabled && visibleTimeRemaining <= 0f)
		{
			Hide();
		}
		
	}
	
	void OnGUI()
	{
		
		
		GUI.BeginGroup(new Rect(0,0, Screen.width, Screen.height));

		//Draw our header
		GUI.Box(new Rect(Screen.width/2 - backgroundTex.width/2, Screen.height - backgroundTex.height*2, backgroundTex.width, backgroundTex.height), backgroundTex, style);
		GUI.Box(new Rect(Screen.width/2 - backgroundTex.width/2, Screen.height - backgroundTex.height*2, backgroundTex.width, backgroundTex.height), curText, style);

		GUI.EndGroup();
	}

	public void NoFile()
	{
		curText = noFileText;
		Show();
	}

	public void GotFile()
	{
		curText = gotFileText;
		Show();
	}

	public void Show()
	{
		enabled = true;
		visibleTimeRemaining = visibleTime;
	}

	public void Hide()
	{
		enabled = false;
	}
}
