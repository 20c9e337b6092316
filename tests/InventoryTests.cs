// Tests of the inventory scripts, run through the inventory example's commands and status lines.
using System.IO;
using Xunit;

//-----------------------------------------------------
/// <summary>
/// EquipItems at start, clicks on item slots and the random item button.
/// </summary>
//-----------------------------------------------------
public class InventoryTests
{
	/// <summary>
	/// Runs the commands and returns the printed lines.
	/// </summary>
	static string[] Run(string commands)
	{
		StringWriter output = new StringWriter();
		InventoryExample.Run(new StringReader(commands), output);
		return output.ToString().TrimEnd().Replace("\r", "").Split('\n');
	}

	[Fact]
	public void EquipItemsEquipsAtStartAndSkipsUnknownId()
	{
		string[] lines = Run("frames 1\n");

		// 99 sits between 10 and 20, 30 in the ids; the items after it are still equipped.
		Assert.Single(lines);
		Assert.Contains("equip Weapon=Sword Shield=Buckler Body=Tunic Head=- |", lines[0]);
		Assert.Contains("points Weapon=SwordModel(Clone) Shield=BucklerModel(Clone) Body=TunicModel(Clone) Head=- |", lines[0]);
	}

	[Fact]
	public void ClickingSlotsPicksUpAndStoresItem()
	{
		string[] lines = Run("click Equip_Weapon\nclick Storage_2\n");

		Assert.Contains("equip Weapon=- Shield=Buckler", lines[0]);
		Assert.Contains("points Weapon=- Shield=", lines[0]);
		Assert.Contains("storage 0=Helmet 1=Axe 2=- 3=- | carried Sword", lines[0]);

		Assert.Contains("equip Weapon=- Shield=Buckler", lines[1]);
		Assert.Contains("storage 0=Helmet 1=Axe 2=Sword 3=- | carried -", lines[1]);
	}

	[Fact]
	public void ClickingButtonEquipsRandomItem()
	{
		// With the example's seed the first random item is an axe, which replaces the sword.
		string[] lines = Run("click Button\n");

		Assert.Contains("equip Weapon=Axe Shield=Buckler Body=Tunic Head=- |", lines[0]);
		Assert.Contains("points Weapon=AxeModel(Clone) Shield=BucklerModel(Clone)", lines[0]);
		Assert.Contains("| carried -", lines[0]);
	}
}
