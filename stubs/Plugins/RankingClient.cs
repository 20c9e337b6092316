// Stand-in for the ranking server and its client: the sent scores are kept in memory and the
// board is answered from them. A score of 0 or less is refused.
using System.Collections.Generic;

public class RankingClient
{
	public const int BOARD_SIZE = 10;

	private readonly List<int> m_Scores = new List<int>();

	/// <summary>
	/// Whether the last send was accepted.
	/// </summary>
	public bool IsSendSuccess;

	public bool Send(int score)
	{
		if (score <= 0)
		{
			return false;
		}
		m_Scores.Add(score);
		return true;
	}

	/// <summary>
	/// The best scores, highest first.
	/// </summary>
	public int[] GetBoard()
	{
		List<int> board = new List<int>(m_Scores);
		board.Sort();
		board.Reverse();
		return board.GetRange(0, System.Math.Min(BOARD_SIZE, board.Count)).ToArray();
	}
}
