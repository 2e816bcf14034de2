using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items that a player or an NPC holds, found by their GameObjects' tags.
/// </summary>
public class InventoryBase : MonoBehaviour 
{
	private List<SelectableObjectBase> m_Items = new List<SelectableObjectBase>();

	public bool HasItemWithTag(string _tag)
	{
		return GetFirstObjectWithTag(_tag) != null;
	}

	/// <summary>
	/// Returns false when given nothing.
	/// </summary>
	public bool AddItem(SelectableObjectBase _item)
	{
		if(_item == null)
		{
			return false;
		}
		m_Items.Add(_item);
		return true;
	}

	public SelectableObjectBase GetFirstObjectWithTag(string _tag)
	{
		foreach(SelectableObjectBase item in m_Items)
		{
			if(item.tag == _tag)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null when no item has the tag.
	/// </summary>
	public SelectableObjectBase FindAndRemoveFirstObjectWithTag(string _tag)
	{
		SelectableObjectBase item = GetFirstObjectWithTag(_tag);
		RemoveItem(item);
		return item;
	}

	public void RemoveItem(SelectableObjectBase _item)
	{
		m_Items.Remove(_item);
	}
}
