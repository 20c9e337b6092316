/*
 * Awake looks up the UIManager and SoundManager on the children named "UI" and "Sound", creates a
 * RankingClient, and publishes all three as statics for other scripts; Start then hides the map
 * tips and opens the title screen.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------
/// <summary>
/// アプリ
/// シーンの App オブジェクトに付き、子の UI と Sound、ランキングを用意する
/// </summary>
//-----------------------------------------------------
public class App : MonoBehaviour
{
	public static UIManager		UI = null;			// 画面とメッセージ
	public static SoundManager	Sound = null;		// サウンド
	public static RankingClient	Ranking = null;		// ランキング

	void Awake()
	{
		UI = transform.FindChild( "UI" ).GetComponent<UIManager>();
		Sound = transform.FindChild( "Sound" ).GetComponent<SoundManager>();
		Ranking = new RankingClient();
	}

	//-----------------------------------------------------
	/// <summary>
	/// 起動
	/// GameController.Start が全てを一度表示した次のフレームで隠し、タイトル画面を開く
	/// </summary>
	//-----------------------------------------------------
	IEnumerator Start()
	{
		// Start runs up to this yield at once, and the rest runs only when the coroutine is
		// stepped on a later frame.
		yield return null;

		MapController.Instance.SetMaptipActive( false );
		UI.Title.Open();
	}
}
