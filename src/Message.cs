//-----------------------------------------------------
/// <summary>
/// メッセージID（メッセージ表の行の名前）
/// </summary>
//-----------------------------------------------------
public class Message
{
	// ゲームのメッセージ
	//
	public enum Game_msg
	{
		GAME_TITLE = 0,			// タイトル
		ANDROID_URL,			// ストアのURL
		COMMON_SNS_MSG,			// SNS共通文
		RESULT_SNS_00_MSG,		// リザルトSNS文（距離の前）
		RESULT_SNS_01_MSG,		// リザルトSNS文（クラス名の前）
		RESULT_SNS_02_MSG,		// リザルトSNS文（クラス名の後）
		SNS_HASH_TAG,			// ハッシュタグ
		DISTANCE,				// 距離の単位

		// クラス名（"CLASS_n" の n に 11 を足した番号）
		CLASS_0 = 11,
		CLASS_1,
		CLASS_2,
		CLASS_3,
		CLASS_4,
	}

	// 共通のメッセージ
	//
	public enum Common_msg
	{
		LINE_FEED = 0,			// 改行
	}
}
