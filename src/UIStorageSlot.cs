using UnityEngine;

/// <summary>
/// Inventory slot used to display items stored in the storage container.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into storage; it is not range-checked here.
	/// </summary>
	public int slot;

	/// <summary>
	/// Get an item from the storage slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Store the specified item in the inventory.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item is handed back unchanged and nothing is stored.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
