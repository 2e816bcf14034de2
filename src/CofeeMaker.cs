/*
 * Coffee maker that takes a carried Coffee-tagged item while Empty: it parents the item to itself,
 * places it there and switches to WithCoffeeJug, then removes it from the player's inventory.
 */
using UnityEngine;


public class CofeeMaker : SelectableObjectBase 
{
	public CoffeeMakerState m_CoffeeMakerState = CoffeeMakerState.Empty;

	public override bool CanBeSelectedBy(Player _player)
	{
		return m_CoffeeMakerState == CoffeeMakerState.Empty && _player._inventory.HasItemWithTag("Coffee");
	}

	public override void OnSelectedByPlayer(Player _player)
	{
		if(m_CoffeeMakerState == CoffeeMakerState.Empty)
		{
			SelectableObjectBase coffeJug = _player._inventory.GetFirstObjectWithTag("Coffee");
			coffeJug.transform.parent = transform;
			// A z of -1 draws the jug in front of the maker.
			coffeJug.transform.position = new Vector3(transform.position.x, transform.position.y, -1);
			m_CoffeeMakerState = CoffeeMakerState.WithCoffeeJug;			
			_player._inventory.RemoveItem(coffeJug);
		}
	}
}
