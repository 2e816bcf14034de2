/*
 * Selectable file that can always be selected and does nothing when selected.
 */
using UnityEngine;

public class File : SelectableObjectBase 
{
	public override bool CanBeSelectedBy(Player _player)
	{
		return true;
	}

	public override void OnSelectedByPlayer(Player _player)
	{
		//Do nothing ATM
	}
}
