using UnityEngine;


public class AnnoyingWoman : SelectableObjectBase 
{	
	//Affects speech text displayed
	[SerializeField] DialogueHUD m_DialogHUD;
	
	// Initially, the woman will ask player for a file
	public bool hasBeenTalkedTo;
	
	public void Awake()
	{
		base.Awake();
		
		//Decide which file storage cabinet.
		Object[] candidates = FindObjectsOfType(typeof(FileStorage));
		if (candidates.Length > 0) {
			// The int overload excludes the maximum, so the index runs from 0 to Length - 1. With
			// no cabinets, no file is placed.
			var randomCabinet = UnityEngine.Random.Range(0, candidates.Length);
			
			Debug.Log("Random filestorage index: " + randomCabinet + " of " + candidates.Length);	
				
			(candidates[randomCabinet] as FileStorage).hasFile = true;
		}
	}
	
	/// <summary>
	/// Determines whether this instance can be selected by the specified _player.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can be selected by the specified _player; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='_player'>
	/// The player.
	/// </param>
	public override bool CanBeSelectedBy(Player _player)
	{
		return true;
	}

	/// <summary>
	/// Called when the player has selected us.
	/// </summary>
	/// <param name='_player'>
	/// _player.
	/// </param>
	public override void OnSelectedByPlayer(Player _player)
	{
		//Set NPC interacted with.		
		_player.CurrentSelectedNPC = this;
		
		//First thing Annoying Woman will do is ask player for the file
		if(!_player._inventory.HasItemWithTag("File")) {
			if(m_DialogHUD != null) {
				// Walking stays off while the dialogue is shown.
				_player.GetComponent<PlayerController>().enabled = false;
				m_DialogHUD.gameObject.SetActive(true);
				
				if(!hasBeenTalkedTo) {
					hasBeenTalkedTo = true;
				}				
			}	
		} else {
			// Moves the first "File" from the player's inventory. The mini game starts only if
			// this inventory accepts it.
			var success = GetComponent<InventoryBase>().AddItem(_player._inventory.FindAndRemoveFirstObjectWithTag("File"));
			if(success)
				OnRecievedFile();
		}	
	}
	
	/// <summary>
	/// Called when the correct file has been given to us.
	/// </summary>
	public void OnRecievedFile()
	{		
		// Layer and collider are cleared so she cannot be selected again. CurrentSelectedNPC, set
		// above, chooses the cut scene after the mini game.
		gameObject.layer = 0;
		collider2D.enabled = false;		
		FindObjectOfType<Player>().SpawnMiniGame();
	}
}
