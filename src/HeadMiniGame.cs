/*
 * Runs the thought-bubble mini game. StartMiniGame sets a click target from the player's insanity
 * and starts spawning bubble prefabs at this object's position. Each bubble calls back when it is
 * clicked, which lowers insanity, or when it escapes, which raises it. The game ends through the
 * player's OnMiniGameCompleted when insanity reaches full or when the target number of bubbles has
 * been clicked.
 */
using UnityEngine;
using System.Collections;

public class HeadMiniGame : MonoBehaviour 
{
	[SerializeField] private GameObject m_ClickableThoughtBubblePrefab = null;
	public float thoughBubbleInterval = 0.25f;
	public int numThoughtsToCollectBase = 5;
	public int numThoughtsToCollectMaxBonus = 20;
	public int numThoughtsToCollect = 0;
	private int m_NumClickedBubbles = 0;
	public float maxMagnitudeFromHeadToTurnBad = 8f;

	[SerializeField] private Camera miniGameCamera = null;
	public float insanityForCapture = -2f;
	public float insanityForEscape = 2f;
	[SerializeField] private TextMesh m_RemainingText = null;
	private Player m_Player = null;

	public void StartMiniGame(Player _player, System.Action _onGameCompleteAction)
	{
		m_Player = _player;
		m_NumClickedBubbles = 0;
		// The target grows with insanity: base 5 plus 0.4 of a 20 bonus gives 13, rounded up.
		numThoughtsToCollect = Mathf.CeilToInt( numThoughtsToCollectBase + _player.GetComponent<Insanity>().GetPercent() * numThoughtsToCollectMaxBonus);
		StartCoroutine("SpawnThoughtBubbleCoroutine");
	}

	private IEnumerator SpawnThoughtBubbleCoroutine()
	{
		yield return new WaitForSeconds(1f);
		while(true)
		{
			GameObject clickableObject = Instantiate(m_ClickableThoughtBubblePrefab, transform.position, Quaternion.identity) as GameObject;
			if(clickableObject)
			{
				// Parenting the bubbles to the game object keeps them grouped under it.
				clickableObject.transform.parent = transform;
			}

			yield return new WaitForSeconds(thoughBubbleInterval);
		}
	}

	public void ThoughtBubbleEscaped()
	{
		FindObjectOfType<Insanity>().DoDelta(insanityForEscape);

		//if we escape too many, lose
		if(FindObjectOfType<Insanity>().GetPercent() >= 1f)
		{
			m_Player.OnMiniGameCompleted();
		}
	}
	public void ThoughtBubbleGotClicked()
	{
		m_NumClickedBubbles++;
		FindObjectOfType<Insanity>().DoDelta(insanityForCapture);
	}

	void Update()
	{
		if(m_RemainingText != null)
		{
			m_RemainingText.text = (numThoughtsToCollect - m_NumClickedBubbles).ToString();
		}
		// Completion waits until the left mouse button is released.
		if(m_NumClickedBubbles == numThoughtsToCollect && !Input.GetMouseButton(0))
		{
			m_Player.OnMiniGameCompleted();
		}
	}
}
