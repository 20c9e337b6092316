/*
 * On start, makes a new game item for each ID in itemIDs, gives it a random quality and level and
 * equips it. Items go to this object's InvEquipment, which is added if absent. The script then
 * removes itself, so it runs once.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to equip selected items when the object is started.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			const int badItemChance = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];

				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// Random.Range with ints excludes the upper bound, so the quality index is 0
					// to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, badItemChance);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Runs even when itemIDs is null or empty, so the component is removed either way.
		Destroy(this);
	}
}
