/*
 * Holds a dialogue HUD reference and turns on its own 2D collider one second after Awake.
 */
using UnityEngine;
using System.Collections;

public class DialogueTrigger : MonoBehaviour 
{
	[SerializeField] public DialogueHUD dialogHud = null;

	void Awake()
	{
		StartCoroutine(EnableAfterABit());
	}

	private IEnumerator EnableAfterABit()
	{
		yield return new WaitForSeconds(1f);

		collider2D.enabled = true;

	}

}
