using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// セーブデータ
/// 値は設定した時点で PlayerPrefs に書き、Save でファイルに保存する
/// キーは Property.SaveVersion() で始まる
/// </summary>
//-----------------------------------------------------
public static class CustomSaveData
{
	public class SaveField
	{
		int		m_LocalHighScore;				// ランキング未送信のハイスコア
		int		m_HighScoreDistance;			// 最高距離
		int		m_HighScoreCoin;				// 最高コイン
		int		m_ResultCount;					// リザルト回数
		bool	m_ReviewFlag;					// レビュー依頼済み

		public int localHighScore { get { return m_LocalHighScore; } set { m_LocalHighScore = Write( "localHighScore", value ); } }
		public int highScoreDistance { get { return m_HighScoreDistance; } set { m_HighScoreDistance = Write( "highScoreDistance", value ); } }
		public int highScoreCoin { get { return m_HighScoreCoin; } set { m_HighScoreCoin = Write( "highScoreCoin", value ); } }
		public int resultCount { get { return m_ResultCount; } set { m_ResultCount = Write( "resultCount", value ); } }
		public bool reviewFlag { get { return m_ReviewFlag; } set { m_ReviewFlag = Write( "reviewFlag", value ? 1 : 0 ) != 0; } }

		static int Write( string key, int value )
		{
			PlayerPrefs.SetInt( Property.SaveVersion() + key, value );
			return value;
		}

		internal void Read()
		{
			m_LocalHighScore = PlayerPrefs.GetInt( Property.SaveVersion() + "localHighScore" );
			m_HighScoreDistance = PlayerPrefs.GetInt( Property.SaveVersion() + "highScoreDistance" );
			m_HighScoreCoin = PlayerPrefs.GetInt( Property.SaveVersion() + "highScoreCoin" );
			m_ResultCount = PlayerPrefs.GetInt( Property.SaveVersion() + "resultCount" );
			m_ReviewFlag = PlayerPrefs.GetInt( Property.SaveVersion() + "reviewFlag" ) != 0;
		}
	}

	public static SaveField save_field = new SaveField();

	//-----------------------------------------------------
	/// <summary>
	/// ロード
	/// </summary>
	//-----------------------------------------------------
	public static void Load()
	{
		save_field.Read();
	}

	//-----------------------------------------------------
	/// <summary>
	/// セーブ
	/// </summary>
	//-----------------------------------------------------
	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
