using UnityEngine;
using System.Collections;

public class ClickableThoughtBubble : MonoBehaviour 
{
	[SerializeField] private SpriteRenderer m_ThoughtBubbleSpriteRenderer = null;
	[SerializeField] private SpriteRenderer m_AngrySpriteRenderer = null;
	private Vector2 m_Velocity = Vector2.zero;
	private float m_Alpha = 0f;
	[SerializeField] private Color m_HoverColor = Color.green;
	public bool m_IsClickable = false;
	private float m_MinAlphaToBeClickable = 0.05f;
	public float timeToStartFadingInAlpha = 1f;
	public float minVelocity = 5f;
	public float maxVelocity = 20f;
	private HeadMiniGame m_MiniGame = null;

	void Start () 
	{
		m_MiniGame = FindObjectOfType<HeadMiniGame>();

		//Set our scale randomly
		float scale = Random.Range(1.75f, 2.5f);
		transform.localScale = new Vector3(scale, scale, 1f);

		m_IsClickable = false;

		//Sets the alpha channel to zero
		m_ThoughtBubbleSpriteRenderer.color = new Color(m_ThoughtBubbleSpriteRenderer.color.r, m_ThoughtBubbleSpriteRenderer.color.g, m_ThoughtBubbleSpriteRenderer.color.b, 0);

		// Speed scales with insanity: at 50% with the defaults 5 and 20, a bubble moves at 12.5
		// units per second.
		m_Velocity = Random.insideUnitCircle.normalized * Mathf.Lerp(minVelocity, maxVelocity, Player.GetLocalPlayer().GetComponent<Insanity>().GetPercent() );

		//if we are moving left, flip the bubble
		if(m_Velocity.x < 0)
		{
			// Negating the x scale mirrors the sprite so it faces its direction of travel.
			transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, 1f);
		}

		StartCoroutine(ClickableThoughtBubbleLifetimeCoroutine());
		// Both coroutines run side by side, so a bubble that is never clicked is destroyed after 5
		// seconds, however far its fade-in got.
		StartCoroutine(DestroyAfterAnAmountOfTime());
	}	

	private IEnumerator ClickableThoughtBubbleLifetimeCoroutine()
	{
		yield return new WaitForSeconds(timeToStartFadingInAlpha); //Sets the amount of time to wait before actively fading

		while(true)
		{
			// Alpha rises at one unit per second, so after the delay a full fade-in takes about
			// one second.
			m_Alpha += 1f * Time.deltaTime;

			// Clicking is allowed once alpha passes 0.05, well before the bubble is fully visible.
			if(m_Alpha > m_MinAlphaToBeClickable && !m_IsClickable)
			{
				m_IsClickable = true;
			}

			if(m_Alpha >= 1f)
			{
				yield break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Destroy this game object after a certain amount of time
	/// </summary>
	private IEnumerator DestroyAfterAnAmountOfTime()
	{
		while(true)
		{
			yield return new WaitForSeconds(5f);

			Object.Destroy(gameObject);
		}
	}



	void Update () 
	{

		//Sets the position of the thoughtbubble based on the velocity
		transform.position += new Vector3(m_Velocity.x, m_Velocity.y, 0 )*Time.deltaTime;

		//Sets the color and alpha value of the model
		if(m_ThoughtBubbleSpriteRenderer != null)
		{	
			m_ThoughtBubbleSpriteRenderer.color = new Color(m_ThoughtBubbleSpriteRenderer.color.r, m_ThoughtBubbleSpriteRenderer.color.g, m_ThoughtBubbleSpriteRenderer.color.b, m_Alpha);

			//make the thought bubble escape if it gets too far away
			if(m_IsClickable)
			{
				// Distance is measured from the mini-game's origin, which is also where bubbles
				// are spawned.
				Vector3 diff = transform.position - m_MiniGame.gameObject.transform.position;
				
				if(diff.magnitude > m_MiniGame.maxMagnitudeFromHeadToTurnBad)
				{
					// Clearing the flag first means the escape is reported once only, since this
					// branch needs it set.
					m_IsClickable = false;
					m_MiniGame.ThoughtBubbleEscaped();
					// The sprite is destroyed at once so the null checks in the mouse handlers
					// stop later clicks on the angry bubble.
					DestroyImmediate(m_ThoughtBubbleSpriteRenderer.gameObject);
					m_AngrySpriteRenderer.gameObject.SetActive(true);
				}
			}
			
		}
		
	}

	void OnMouseEnter()
	{
		if(!m_IsClickable)
		{
			return;
		}
		if(!m_ThoughtBubbleSpriteRenderer)
		{
			return;
		}

		//color changes when the mouse enters the thought bubble
		m_ThoughtBubbleSpriteRenderer.color = new Color(m_HoverColor.r, m_HoverColor.g, m_HoverColor.b, m_Alpha);
	}

	void OnMouseExit()
	{
		if(!m_IsClickable)
		{
			return;
		}
		if(!m_ThoughtBubbleSpriteRenderer)
		{
			return;
		}
		m_ThoughtBubbleSpriteRenderer.color = new Color(Color.white.r, Color.white.g, Color.white.b, m_Alpha);
	}

	void OnMouseDown()
	{
		if(!m_IsClickable)
		{
			return;
		}
		if(!m_ThoughtBubbleSpriteRenderer)
		{
			return;
		}

		m_MiniGame.ThoughtBubbleGotClicked();
		Destroy(gameObject);
	}

}
