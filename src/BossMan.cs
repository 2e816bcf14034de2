/*
 * Boss NPC that can be selected only while its own inventory holds no Coffee-tagged item.
 * Selecting it without coffee opens the dialogue HUD, freezes the player's movement and marks the
 * boss as talked to. Selecting it with coffee moves that item into the boss's inventory and starts
 * the mini game.
 */
using UnityEngine;


public class BossMan : SelectableObjectBase 
{
	[SerializeField] private DialogueHUD m_BossDialogHUD = null;
	public bool hasBeenTalkedTo = false;
	private Player m_Player = null;

	public override bool CanBeSelectedBy(Player _player)
	{
		return GetComponent<InventoryBase>() != null && !GetComponent<InventoryBase>().HasItemWithTag("Coffee");
	}

	public override void OnSelectedByPlayer(Player _player)
	{
		m_Player = _player;
		m_Player.CurrentSelectedNPC = this;
		if(!m_Player._inventory.HasItemWithTag("Coffee"))
		{
			if(m_BossDialogHUD != null)
			{
				_player.GetComponent<PlayerController>().enabled = false;
				m_BossDialogHUD.gameObject.SetActive(true);
				hasBeenTalkedTo = true;
			}

		}
		else
		{
			bool success = GetComponent<InventoryBase>().AddItem(_player._inventory.FindAndRemoveFirstObjectWithTag("Coffee"));
			if(success)
			{
				OnRecievedCoffee();
			}

		}
	}

	public void OnRecievedCoffee()
	{
		gameObject.layer = 0;
		FindObjectOfType<Player>().SpawnMiniGame();
	}

}
