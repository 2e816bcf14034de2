/*
 * Immediate-mode dialogue box that draws a chat box centred on the screen, two head portraits and
 * the other speaker's line. Below them it shows either three choice buttons or a single continue
 * button. Choosing an option applies its insanity and firedness deltas to the local player, then
 * shows that option's response or closes the box. Closing hides the object and turns the player's
 * movement controller back on, which BossMan turns off when it opens the box.
 */
using UnityEngine;

public class DialogueHUD : MonoBehaviour 
{
	[SerializeField] private Texture2D chatBoxTexture = null;

	[SerializeField] private Texture2D happyHead = null;
	public Texture2D otherParticipantHeadTexture = null;

	[SerializeField] private Vector2 happyHeadPos = Vector2.zero;	
	[SerializeField] private Vector2 otherParticipantHeadPos = Vector2.one;

	[SerializeField] private Vector2 optionPosition1 = Vector2.one;
	[SerializeField] private Vector2 optionScale = Vector2.one;
	
	[SerializeField] private Vector2 otherParticipantTextPos = Vector2.one;
	[SerializeField] private Vector2 otherParticipantTextScale = Vector2.one;

	[SerializeField] private GUIStyle style = null;
	[SerializeField] private GUIStyle otherParticipantTextStyle = new GUIStyle();
	[SerializeField] private GUIStyle buttonGUIStyle = new GUIStyle();

	public string otherParticipantDialogue = string.Empty;
	public string IntroText = "Hopkins!!\n\nWhere do you think you're going?! those TPS reports need to be completed today!";

	public string OptionText1 = "Sorry sir! I already completed those reports and left them on your desk.";
	public float insanityDelta1 = 10f;
	public float firednessDelta1 = -10f;
	public string ResponseText1 = "Ahh excellent work Hopkins, now how about getting me a cup of coffee before you pop off theres a good chap!";

	public string OptionText2 = "It's quitting time! Get out of my way you self righteous prick before I rip that stupid mustache off your face!";
	public float insanityDelta2 = -10f;
	public float firednessDelta2 = 10f;
	public string ResponseText2 = "HOPKINNSSSSS!! watch your mouth you little shit or I'll have you fired faster than if you jumped out the window! Now go and get me a cup of coffee you ingrate";

	public string OptionText3 = "Certainly sir! I filed those reports on your desk right between the letters F and U...";
	public float insanityDelta3 = -10f;

	public float firednessDelta3 = 0f;
	public string ResponseText3 = "Jolly good show then! Now go get me a cup of coffee theres a good chap!";

	/// <summary>
	/// Set by SetResponse and drawn in place of IntroText while isResponding is true.
	/// </summary>
	private string ResponseText = string.Empty;
	public string playerResponse = "...";
	public bool isResponding = false;
	/// <summary>
	/// When true, every choice closes the box as soon as its deltas are applied.
	/// </summary>
	public bool shouldNeverRespond = false;
		
	void OnGUI()
	{
		Vector2 chatBoxSize = new Vector2(chatBoxTexture.width, chatBoxTexture.height);
		
		
		// The scale only shrinks: a chat box 1200 high on a 900-high screen gives 0.75, and every
		// position, size, font size and offset below is multiplied by it.
		float chatBoxScale = 1f;
		
		if(chatBoxTexture.height > Screen.height)
		{
			chatBoxScale = (float) Screen.height / chatBoxTexture.height;
		}

		//Head icons
		Vector2 happyHeadSize = new Vector2( happyHead.width, happyHead.height);
		// The other head is always drawn 259 wide, with its height taken from the texture's aspect
		// ratio; a 200x300 texture gives 259x388.5.
		float aspectRatio = (float) otherParticipantHeadTexture.height / otherParticipantHeadTexture.width;
		Vector2 otherParticipantHeadSize = new Vector2( 259, 259 * aspectRatio);
		
		Vector2 screenCenter = new Vector2( Screen.width/2, Screen.height/2 );

		// The outer group spans the screen; the inner group opened after drawing the box makes
		// every later coordinate relative to the chat box's top-left corner.
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));


		Rect chatBoxRect = new Rect(screenCenter.x - (chatBoxSize.x * chatBoxScale)/2, screenCenter.y - (chatBoxSize.y*chatBoxScale)/2, chatBoxSize.x * chatBoxScale, chatBoxSize.y * chatBoxScale);

		//Box for HUD
		GUI.DrawTexture(chatBoxRect, chatBoxTexture);
		GUI.BeginGroup(chatBoxRect);

		//Heads
		GUI.DrawTexture(new Rect(happyHeadPos.x * chatBoxScale, happyHeadPos.y * chatBoxScale, happyHeadSize.x * chatBoxScale, happyHeadSize.y * chatBoxScale), happyHead);
		GUI.DrawTexture(new Rect(otherParticipantHeadPos.x * chatBoxScale, otherParticipantHeadPos.y * chatBoxScale, otherParticipantHeadSize.x * chatBoxScale, otherParticipantHeadSize.y * chatBoxScale), otherParticipantHeadTexture);

		//Character Text
		int oldFontSize = otherParticipantTextStyle.fontSize;
		// The style is shared between frames, so its font size is scaled for this one draw and put
		// back right after.
		otherParticipantTextStyle.fontSize = (int) (otherParticipantTextStyle.fontSize*chatBoxScale);
		GUI.TextArea(new Rect(otherParticipantTextPos.x * chatBoxScale, otherParticipantTextPos.y * chatBoxScale,otherParticipantTextScale.x * chatBoxScale, otherParticipantTextScale.y * chatBoxScale), isResponding? ResponseText : IntroText , otherParticipantTextStyle);
		otherParticipantTextStyle.fontSize = oldFontSize;

		//Button Text
		oldFontSize = buttonGUIStyle.fontSize;
		buttonGUIStyle.fontSize = (int)(buttonGUIStyle.fontSize * chatBoxScale);

		// Kept so each button can start again from the unscaled offset, and so the style can be
		// restored at the end.
		Vector2 oldContentOffset = buttonGUIStyle.contentOffset;
		buttonGUIStyle.contentOffset = buttonGUIStyle.contentOffset * chatBoxScale;

		if(!isResponding)
		{			
		//Option text areas 1, 2 & 3
			if(OptionText1.Length <= 24)
			{
				// Texts of 24 characters or fewer get the centred, enlarged style; longer texts
				// get the scaled font with the original offset.
				SetButtonTextToCenter(buttonGUIStyle, chatBoxScale);
			}
			else
			{
				ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, (int) (oldFontSize * chatBoxScale));
			}
			// An empty option text hides its button; the && keeps GUI.Button from being called for
			// it.
			if(OptionText1 != string.Empty && GUI.Button(new Rect(optionPosition1.x*chatBoxScale, optionPosition1.y * chatBoxScale, optionScale.x * chatBoxScale, optionScale.y * chatBoxScale), OptionText1, buttonGUIStyle))
			{
				OnSelection1Pressed();	
			}

			if(OptionText2.Length <= 24)
			{
				ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, (int) (oldFontSize * chatBoxScale));
				// The reset comes first so that the 1.25 growth starts from the scaled base size
				// and not from the previous button's enlarged size.
				SetButtonTextToCenter(buttonGUIStyle, chatBoxScale);
			}
			else
			{
				ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, (int) (oldFontSize * chatBoxScale));
			}
			// Options are stacked 60 units apart in chat-box space, before scaling.
			if(OptionText2 != string.Empty && GUI.Button(new Rect(optionPosition1.x*chatBoxScale, (optionPosition1.y+60) * chatBoxScale, optionScale.x * chatBoxScale, optionScale.y * chatBoxScale), OptionText2, buttonGUIStyle))
			{
				OnSelection2Pressed();				
			}

			if(OptionText3.Length <= 24)
			{
				ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, (int) (oldFontSize * chatBoxScale));
				SetButtonTextToCenter(buttonGUIStyle, chatBoxScale);
			}
			else
			{
				ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, (int) (oldFontSize * chatBoxScale));
			}
			if(OptionText3 != string.Empty && GUI.Button(new Rect(optionPosition1.x*chatBoxScale, (optionPosition1.y+120) * chatBoxScale, optionScale.x * chatBoxScale, optionScale.y * chatBoxScale), OptionText3, buttonGUIStyle))
			{
				OnSelection3Pressed();			
			}

		}
		else
		{
			//Continue button
			if(playerResponse.Length <= 24)
			{
				SetButtonTextToCenter(buttonGUIStyle, chatBoxScale);
			}
			else
			{
				ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, (int) (oldFontSize*chatBoxScale));
			}
			// The continue button sits in the second option's slot.
			if(GUI.Button(new Rect(optionPosition1.x*chatBoxScale, (optionPosition1.y + 60) * chatBoxScale, optionScale.x * chatBoxScale, optionScale.y * chatBoxScale), playerResponse, buttonGUIStyle))
			{
				Close();			
			}
			
		}

		// Puts the style back to its serialized values so that the next frame scales from the same
		// base.
		ResetButtonTextStyle(buttonGUIStyle, oldContentOffset, oldFontSize);
		
		GUI.EndGroup();
		GUI.EndGroup();
	}

	/// <summary>
	/// Multiplies whatever font size the style currently holds by 1.25 (16 becomes 20) and sets a
	/// fixed offset of (27,10) times the scale.
	/// </summary>
	private void SetButtonTextToCenter(GUIStyle buttonStyle, float scale)
	{
		//set things up so it is in the center 
		buttonStyle.fontSize = (int)(buttonStyle.fontSize * 1.25f);
		buttonStyle.contentOffset = new Vector2(27, 10) * scale;
	}

	private void ResetButtonTextStyle(GUIStyle buttonStyle, Vector2 oldContentOffset, int oldFontSize)
	{
		buttonStyle.contentOffset = oldContentOffset;
		buttonStyle.fontSize = oldFontSize;
	}

	/// <summary>
	/// Switches the text area to the given response and the buttons to the single continue button.
	/// </summary>
	public void SetResponse(string text)
	{
		isResponding = true;
		ResponseText = text;

	}

	/// <summary>
	/// Each option handler applies its deltas first, then either shows its response or closes when
	/// shouldNeverRespond is set.
	/// </summary>
	private void OnSelection1Pressed()
	{
		Player.GetLocalPlayer().GetComponent<Insanity>().DoDelta(insanityDelta1);
		Player.GetLocalPlayer().GetComponent<Firedness>().DoDelta(firednessDelta1);
		if(!shouldNeverRespond)
		{
			SetResponse(ResponseText1);
		}
		else
		{
			Close();
		}
	}
	
	private void OnSelection2Pressed()
	{
		Player.GetLocalPlayer().GetComponent<Insanity>().DoDelta(insanityDelta2);
		Player.GetLocalPlayer().GetComponent<Firedness>().DoDelta(firednessDelta2);
		if(!shouldNeverRespond)
		{
			SetResponse(ResponseText2);
		}
		else
		{
			Close();
		}
	}
	
	private void OnSelection3Pressed()
	{
		Player.GetLocalPlayer().GetComponent<Insanity>().DoDelta(insanityDelta3);		
		Player.GetLocalPlayer().GetComponent<Firedness>().DoDelta(firednessDelta3);
		if(!shouldNeverRespond)
		{
			SetResponse(ResponseText3);
		}
		else
		{
			Close();
		}
	}

	/// <summary>
	/// Deactivating the object stops OnGUI, which hides the box.
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
		Player.GetLocalPlayer().GetComponent<PlayerController>().enabled = true;
	}



}
