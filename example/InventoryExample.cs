// Runs the inventory scripts in a small scene of the engine stand-in: a character that equips its
// items at start, a button that equips a random item, equipment and storage slots to click.
// Commands are read one a line; each prints one line.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// Inventory example: commands "click NAME", "frames N" and "quit".
/// </summary>
//-----------------------------------------------------
public static class InventoryExample
{
	const float FRAME_TIME = 1.0f / 60.0f;
	const int STORAGE_SIZE = 4;

	static readonly InvBaseItem.Slot[] SLOTS =
	{
		InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head,
	};

	static InvEquipment s_Equipment;
	static UIItemStorage s_Storage;
	static List<InvAttachmentPoint> s_Points = new List<InvAttachmentPoint>();

	//-----------------------------------------------------
	/// <summary>
	/// Builds the scene, runs one frame, then runs the commands until the input ends or "quit".
	/// After each command prints a status line, or one error line when the command fails.
	/// </summary>
	//-----------------------------------------------------
	public static void Run(TextReader input, TextWriter output)
	{
		EngineHost.Reset();
		Random.seed = 1;
		UIItemSlot.carried = null;
		Build();
		EngineHost.Frame(FRAME_TIME);

		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;

			string command = line, arg = string.Empty;
			int space = line.IndexOf(' ');
			if (space >= 0)
			{
				command = line.Substring(0, space);
				arg = line.Substring(space + 1).Trim();
			}

			if (command == "quit") break;

			string error = null;
			int count;
			if (command == "click")
			{
				GameObject go = (arg.Length > 0) ? GameObject.Find(arg) : null;
				if (go == null)
				{
					error = "error: no object named '" + arg + "'";
				}
				else
				{
					go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
					EngineHost.Frame(FRAME_TIME);
				}
			}
			else if (command == "frames")
			{
				if (!int.TryParse(arg, out count) || count < 0)
				{
					error = "error: bad frame count '" + arg + "'";
				}
				else
				{
					for (int i = 0; i < count; ++i) EngineHost.Frame(FRAME_TIME);
				}
			}
			else
			{
				error = "error: unknown command '" + command + "'";
			}
			output.WriteLine((error != null) ? error : Status());
		}
	}

	//-----------------------------------------------------
	/// <summary>
	/// Builds the scene under an inactive root, then turns it on so its scripts wake together.
	/// </summary>
	//-----------------------------------------------------
	static void Build()
	{
		// Prefabs stay under an inactive holder, so they never run and Find never sees them.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		GameObject root = new GameObject("Scene");
		root.SetActive(false);

		InvBaseItem axe = Item(11, "Axe", InvBaseItem.Slot.Weapon, prefabs);
		InvBaseItem helmet = Item(40, "Helmet", InvBaseItem.Slot.Head, prefabs);
		InvDatabase db = Child(root, "Database").AddComponent<InvDatabase>();
		db.items.Add(Item(10, "Sword", InvBaseItem.Slot.Weapon, prefabs));
		db.items.Add(axe);
		db.items.Add(Item(20, "Buckler", InvBaseItem.Slot.Shield, prefabs));
		db.items.Add(Item(30, "Tunic", InvBaseItem.Slot.Body, prefabs));
		db.items.Add(helmet);

		// The character: 99 is no item's id, so it is skipped with a warning.
		GameObject character = Child(root, "Character");
		s_Equipment = character.AddComponent<InvEquipment>();
		character.AddComponent<EquipItems>().itemIDs = new int[] { 10, 99, 20, 30 };
		s_Points.Clear();
		for (int i = 0; i < SLOTS.Length; ++i)
		{
			InvAttachmentPoint point = Child(character, SLOTS[i] + "Point").AddComponent<InvAttachmentPoint>();
			point.slot = SLOTS[i];
			s_Points.Add(point);
		}

		GameObject ui = Child(root, "UI");
		Child(ui, "Button").AddComponent<EquipRandomItem>().equipment = s_Equipment;
		for (int i = 0; i < SLOTS.Length; ++i)
		{
			UIEquipmentSlot slot = Child(ui, "Equip_" + SLOTS[i]).AddComponent<UIEquipmentSlot>();
			slot.equipment = s_Equipment;
			slot.slot = SLOTS[i];
		}

		s_Storage = Child(ui, "Storage").AddComponent<UIItemStorage>();
		s_Storage.maxItemCount = STORAGE_SIZE;
		s_Storage.Replace(0, new InvGameItem(helmet.id16, helmet));
		s_Storage.Replace(1, new InvGameItem(axe.id16, axe));
		for (int i = 0; i < STORAGE_SIZE; ++i)
		{
			UIStorageSlot slot = Child(ui, "Storage_" + i).AddComponent<UIStorageSlot>();
			slot.storage = s_Storage;
			slot.slot = i;
		}

		root.SetActive(true);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// An item definition with a plain prefab named after it as its attachment.
	/// </summary>
	static InvBaseItem Item(int id, string name, InvBaseItem.Slot slot, GameObject prefabs)
	{
		InvBaseItem item = new InvBaseItem();
		item.id16 = id;
		item.name = name;
		item.slot = slot;
		item.minItemLevel = 1;
		item.maxItemLevel = 10;
		item.attachment = Child(prefabs, name + "Model");
		return item;
	}

	//-----------------------------------------------------
	/// <summary>
	/// One line: the equipment slots, what each attachment point carries, the storage slots and
	/// the carried item; "-" for nothing.
	/// </summary>
	//-----------------------------------------------------
	static string Status()
	{
		StringBuilder sb = new StringBuilder("equip");
		for (int i = 0; i < SLOTS.Length; ++i)
		{
			sb.Append(' ').Append(SLOTS[i]).Append('=').Append(Name(s_Equipment.GetItem(SLOTS[i])));
		}
		sb.Append(" | points");
		for (int i = 0; i < s_Points.Count; ++i)
		{
			Transform t = s_Points[i].transform;
			sb.Append(' ').Append(s_Points[i].slot).Append('=').Append((t.GetChildCount() > 0) ? t.GetChild(0).name : "-");
		}
		sb.Append(" | storage");
		for (int i = 0; i < s_Storage.maxItemCount; ++i)
		{
			sb.Append(' ').Append(i).Append('=').Append(Name(s_Storage.GetItem(i)));
		}
		sb.Append(" | carried ").Append(Name(UIItemSlot.carried));
		return sb.ToString();
	}

	static string Name(InvGameItem item)
	{
		return (item != null) ? item.name : "-";
	}
}
