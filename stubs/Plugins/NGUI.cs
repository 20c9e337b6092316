// Stand-in for NGUI's inventory example classes: item definitions and their database, game items,
// the equipment and storage that hold them, the clickable item slots and NGUITools.RandomRange.
// Only the members the inventory scripts call are here. Not the library itself.
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// An item definition kept in a database.
/// </summary>
//-----------------------------------------------------
[System.Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
		Head,
	}

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;

	/// <summary>
	/// Prefab attached to the character while the item is equipped.
	/// </summary>
	public GameObject attachment;
}

//-----------------------------------------------------
/// <summary>
/// One made item: an item definition with its own quality and level.
/// </summary>
//-----------------------------------------------------
public class InvGameItem
{
	public enum Quality
	{
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary,
	}

	InvBaseItem		m_BaseItem;

	public Quality	quality = Quality.Sturdy;
	public int		itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		m_BaseItem = baseItem;
	}

	public InvBaseItem baseItem { get { return m_BaseItem; } }

	/// <summary>
	/// The name of the item definition, or null without one.
	/// </summary>
	public string name { get { return (m_BaseItem != null) ? m_BaseItem.name : null; } }
}

//-----------------------------------------------------
/// <summary>
/// A list of item definitions. Every database that has woken is in list.
/// </summary>
//-----------------------------------------------------
public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> s_List = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The databases that have woken, without those destroyed since.
	/// </summary>
	public static List<InvDatabase> list
	{
		get
		{
			for (int i = s_List.Count - 1; i >= 0; --i)
			{
				if (s_List[i] == null) s_List.RemoveAt(i);
			}
			return s_List;
		}
	}

	void Awake()
	{
		if (!s_List.Contains(this)) s_List.Add(this);
	}

	//-----------------------------------------------------
	/// <summary>
	/// The item definition with this id from any database, or null.
	/// </summary>
	//-----------------------------------------------------
	public static InvBaseItem FindByID(int id)
	{
		List<InvDatabase> dbs = list;
		for (int i = 0; i < dbs.Count; ++i)
		{
			List<InvBaseItem> items = dbs[i].items;
			for (int j = 0; j < items.Count; ++j)
			{
				if (items[j] != null && items[j].id16 == id) return items[j];
			}
		}
		return null;
	}
}

//-----------------------------------------------------
/// <summary>
/// Items worn by a character, one per slot. The attachment of an equipped item is shown at the
/// InvAttachmentPoint of its slot among the object's children.
/// </summary>
//-----------------------------------------------------
public class InvEquipment : MonoBehaviour
{
	InvGameItem[]	m_Items = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	//-----------------------------------------------------
	/// <summary>
	/// Puts the item in the slot of its definition and returns the item that was there. An item
	/// without a definition is handed back.
	/// </summary>
	//-----------------------------------------------------
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	//-----------------------------------------------------
	/// <summary>
	/// Stores the item (or null) in the slot and returns the old one. An item that does not belong
	/// in the slot, and any item for slot None, is handed back and nothing changes.
	/// </summary>
	//-----------------------------------------------------
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None) return item;
		if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;

		InvGameItem prev = m_Items[(int)slot];
		m_Items[(int)slot] = item;

		InvAttachmentPoint point = FindPoint(transform, slot);
		if (point != null) point.Attach((item != null) ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		int index = (int)slot;
		return (index >= 0 && index < m_Items.Length) ? m_Items[index] : null;
	}

	/// <summary>
	/// The first attachment point for the slot in the tree below t, t included.
	/// </summary>
	static InvAttachmentPoint FindPoint(Transform t, InvBaseItem.Slot slot)
	{
		InvAttachmentPoint point = t.GetComponent<InvAttachmentPoint>();
		if (point != null && point.slot == slot) return point;

		for (int i = 0; i < t.GetChildCount(); ++i)
		{
			point = FindPoint(t.GetChild(i), slot);
			if (point != null) return point;
		}
		return null;
	}
}

//-----------------------------------------------------
/// <summary>
/// Storage for up to maxItemCount items, by slot index.
/// </summary>
//-----------------------------------------------------
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	public List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return (slot >= 0 && slot < items.Count) ? items[slot] : null;
	}

	//-----------------------------------------------------
	/// <summary>
	/// Stores the item (or null) in the slot and returns the old one. Outside 0 to maxItemCount - 1
	/// the item is handed back and nothing changes.
	/// </summary>
	//-----------------------------------------------------
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;

		while (items.Count <= slot) items.Add(null);
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}

//-----------------------------------------------------
/// <summary>
/// A clickable slot showing one item. A click swaps the item carried by the cursor with the
/// slot's item.
/// </summary>
//-----------------------------------------------------
public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>
	/// The item carried by the cursor, or null.
	/// </summary>
	public static InvGameItem carried;

	protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// Stores the item in the slot and returns the one that was there (or the item itself when it
	/// cannot be stored).
	/// </summary>
	protected abstract InvGameItem Replace(InvGameItem item);

	/// <summary>
	/// Sent by the UI's event system, by name.
	/// </summary>
	void OnClick()
	{
		carried = Replace(carried);
	}
}

//-----------------------------------------------------
/// <summary>
/// Helpers of the UI library.
/// </summary>
//-----------------------------------------------------
public static class NGUITools
{
	/// <summary>
	/// An int from min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
