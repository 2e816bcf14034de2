/*
 * Coffee jug that can be picked up once the boss has been talked to. Picking it up adds it to the
 * player's inventory, marks any parent maker Empty and parents it to the player.
 */
using UnityEngine;

public class CofeeJug : SelectableObjectBase 
{

	public override bool CanBeSelectedBy(Player _player)
	{
		return ((BossMan) FindObjectOfType(typeof(BossMan))).hasBeenTalkedTo;
	}

	public override void OnSelectedByPlayer(Player _player)
	{
		_player._inventory.AddItem(this);

		CofeeMaker cm = transform.parent.gameObject.GetComponent<CofeeMaker>();
		if(cm != null)
		{
			cm.m_CoffeeMakerState = CoffeeMakerState.Empty;
		}
		transform.parent = _player.transform;
	}
}
