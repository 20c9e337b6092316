using UnityEngine;

/// <summary>
/// Example script showing how to equip a random item when something gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Prepare a list of all items
		System.Collections.Generic.List<InvBaseItem> choices = InvDatabase.list[0].items;
		if (choices.Count == 0) return;

		// Integer Random.Range excludes this bound, so quality falls in 0–11.
		const int badItemChance = 12;

		// Pick a random item
		int index = Random.Range(0, choices.Count);
		InvBaseItem baseItem = choices[index];

		// Create an item
		InvGameItem item = new InvGameItem(index, baseItem);

		// Most items will be white, some can be of higher quality
		item.quality = (InvGameItem.Quality)Random.Range(0, badItemChance);

		// Item level determines stat multiplier
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip this new item
		equipment.Equip(item);
	}
}
