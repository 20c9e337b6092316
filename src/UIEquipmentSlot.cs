using UnityEngine;

/// <summary>
/// Inventory slot used to display currently equipped items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	/// <summary>
	/// Selects which equipment position this slot shows and replaces.
	/// </summary>
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get an item from the equipment slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Store the specified item in the inventory.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the item is handed back unchanged and nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
