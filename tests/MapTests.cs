/*
 * Checks weighted map choice and the distance-to-class lookup against the tables loaded by a Play
 * session.
 */
using Xunit;

public class MapTests
{
	[Fact]
	public void GetNextMapSkipsTheExcludedMapAndFollowsTheWeights()
	{
		using (Play play = new Play())
		{
			// MapList row 0: map 00 weight 0, 01 weight 100, 02 weight 0, 03 weight 50.
			int[] drawn = new int[4];
			for (int i = 0; i < 3000; i++)
			{
				// Map 01 is excluded, and maps 00 and 02 weigh 0, so every one of the 3000 draws
				// must land on map 03.
				drawn[MapController.Instance.GetNextMap(0, 1)]++;
			}
			Assert.Equal(new int[] { 0, 0, 0, 3000 }, drawn);
			for (int i = 0; i < 3000; i++)
			{
				drawn[MapController.Instance.GetNextMap(75, 3)]++;
			}
			// Offsets past 59 read column 59: 01 weight 100, 02 weight 60.
			Assert.Equal(0, drawn[0]);
			// Excluding 03 leaves 01 against 02, at 100 to 60, a ratio of about 1.67. The bounds
			// allow for random spread over 3000 draws.
			Assert.InRange(drawn[1] / (double)drawn[2], 1.4, 1.95);
		}
	}

	[Fact]
	public void ClassNameIsTheFirstWhoseDistanceIsReachedOrTheLast()
	{
		using (Play play = new Play())
		{
			// ClassList: 100, 300, 600, 1000, 2000.
			Assert.Equal("Beginner", play.Game.GetClassList(100));
			// A distance of 100 equals the first threshold and still gives the first class, while
			// 101 passes it. A distance beyond every threshold falls back to the last class.
			Assert.Equal("Climber", play.Game.GetClassList(101));
			Assert.Equal("Legend", play.Game.GetClassList(99999));
		}
	}
}
