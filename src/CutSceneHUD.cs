/*
 * Shows a list of full-screen textures one after another, each for timePerScene seconds, through a
 * coroutine that sets m_CurrentTexture for OnGUI to draw. When the last texture comes up, any
 * non-zero insanity or firedness change is applied to the local player once. After the final wait
 * the object is destroyed and the completion callback runs. An empty list skips straight to
 * destroy and callback, with no meter change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CutSceneHUD : MonoBehaviour 
{
	private Texture2D m_CurrentTexture;

	[SerializeField] private List<Texture2D> m_Scenes = new List<Texture2D>();
	[SerializeField] private float timePerScene = 2f;
	public float insanityChange = 0f;
	public float firednessChange = 0f;

	public void StartCutScene(Action _onCutSceneCompleteAction)
	{
		StartCoroutine(DisplayCutScenes(_onCutSceneCompleteAction));
	}

	private IEnumerator DisplayCutScenes(Action _onCutSceneCompleteAction)
	{
		m_CurrentTexture = null;

		while(true)
		{
			int i = 0;
			foreach(Texture2D sceneTexture in m_Scenes)
			{				
				m_CurrentTexture = sceneTexture;
				++i;
				// Meter changes apply on the last scene only, when either change is non-zero.
				if(i == m_Scenes.Count && (insanityChange != 0 || firednessChange != 0))
				{ /*apply the increase in insanity/firedness for the last scene*/
					Player.GetLocalPlayer().GetComponent<Insanity>().DoDelta(insanityChange);
					Player.GetLocalPlayer().GetComponent<Firedness>().DoDelta(firednessChange);
				}
				yield return new WaitForSeconds(timePerScene);
			}


			m_CurrentTexture = null;

			Destroy(this.gameObject);
			// Destroy takes effect at the end of the frame, so the callback still runs here.
			_onCutSceneCompleteAction();
			yield break; 

		}
	}

	void OnGUI()
	{
		if(!m_CurrentTexture)
		{
			return;
		}

		float scale = 1f;

		if(m_CurrentTexture.height > Screen.height)
		{
			// Scale only ever shrinks: a texture 2160 high on a 1080-high screen gets 0.5, while
			// smaller textures draw at their own size.
			scale = (float) Screen.height / m_CurrentTexture.height;
		}
			
		Vector2 screenCenter = new Vector2( Screen.width/2, Screen.height/2 );
		
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		
		Vector2 textureSize = new Vector2(m_CurrentTexture.width, m_CurrentTexture.height);
		Rect finalRect = new Rect(screenCenter.x - (textureSize.x * scale)/2, screenCenter.y - (textureSize.y*scale)/2, textureSize.x * scale, textureSize.y * scale);

		GUI.DrawTexture(finalRect, m_CurrentTexture);
		
		GUI.EndGroup();
	}
}
