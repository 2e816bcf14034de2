using UnityEngine;

/// <summary>
/// Filing cabinet; the colleague's Awake puts the file in one of them.
/// </summary>
public class FileStorage : SelectableObjectBase 
{
	public bool hasFile = false;

	public override bool CanBeSelectedBy(Player _player)
	{
		// The cabinets can only be searched once the colleague has asked for the file.
		return ((AnnoyingWoman) FindObjectOfType(typeof(AnnoyingWoman))).hasBeenTalkedTo;
	}

	public override void OnSelectedByPlayer(Player _player)
	{
		FileHUD fileHUD = FindObjectOfType<FileHUD>();
		if(hasFile)
		{
			GameObject file = new GameObject("File");
			file.tag = "File";
			_player._inventory.AddItem(file.AddComponent<File>());
			hasFile = false;
			fileHUD.GotFile();
		}
		else
		{
			fileHUD.NoFile();
		}
	}
}
