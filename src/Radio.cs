/*
 * A radio that can be smashed once, and only while the player's insanity is above one half.
 * Smashing plays the smash cut scene, shifts the radio and swaps it into its broken state.
 */
using UnityEngine;


public class Radio : SelectableObjectBase 
{
	[SerializeField] public Sprite brokenSprite = null;	
	public bool isBroken = false;
	public float smashOffset = 0;
	
	public override bool CanBeSelectedBy(Player _player)
	{
		return isBroken == false && _player.GetComponent<Insanity>().GetPercent() > 0.5f;
	}
	
	public override void OnSelectedByPlayer(Player _player)
	{
		Player.GetLocalPlayer().SpawnCutScene(Player.GetLocalPlayer().m_CutsceneSmashRadioPrefab);
		
		// Moves the radio down or up by smashOffset to fit the broken sprite.
		transform.position = new Vector3(transform.position.x,transform.position.y + smashOffset, transform.position.z);
		
		collider2D.enabled = false;
		GetComponent<SpriteRenderer>().sprite = brokenSprite;
		
		GetComponentInChildren<ParticleSystem>().gameObject.SetActive(false);
		GetComponent<DialogueTrigger>().enabled = false;
		
		// From here on CanBeSelectedBy returns false, so the smash cannot repeat.
		isBroken = true;		
	}
}
