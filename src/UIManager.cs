/*
 * Loads a tab-separated message table in Awake, hands out its texts by enum name in the current
 * language's column, and fills the labels of the result and title screens. A row's first cell is
 * its key and the remaining cells are per-language texts, so language index 0 reads the second
 * cell. Ranking text goes only to screens whose objects are active.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------
/// <summary>
/// UI 管理
/// メッセージ表（Resources/Message/Message：ID と言語ごとの列、タブ区切り）と
/// タイトル・ポーズ・リザルト画面
/// </summary>
//-----------------------------------------------------
public class UIManager : MonoBehaviour
{
	public UIScreen		Title;					// タイトル画面
	public UIScreen		PauseMenu;				// ポーズメニュー
	public UIScreen		Result;					// リザルト画面

	Dictionary<string, string[]>	m_Messages = new Dictionary<string, string[]>();	// ID → 言語ごとの文

	void Awake()
	{
		TextAsset table = Resources.Load( "Message/Message", typeof(TextAsset) ) as TextAsset;
		foreach( string line in table.text.Split( '\n' ) )
		{
			// Strips a CR left by CRLF files and turns the two characters backslash and n into a
			// newline; e.g. the row A<tab>x<tab>y gives key A with texts ["x", "y"].
			string[] cells = line.TrimEnd( '\r' ).Replace( "\\n", "\n" ).Split( '\t' );
			// Rows without a tab, such as blank ones, are skipped, and a repeated key keeps the
			// later row.
			if( cells.Length > 1 )
			{
				m_Messages[ cells[ 0 ] ] = cells[ 1 .. ];
			}
		}
	}

	public string GetGameMessage( Message.Game_msg id )
	{
		return GetMessage( id.ToString() );
	}

	public string GetCommonMessage( Message.Common_msg id )
	{
		return GetMessage( id.ToString() );
	}

	// Property.LanguageIndex の列の文（無ければ空）
	string GetMessage( string id )
	{
		string[] texts;
		// An unknown key, or a row with too few columns for the language, gives an empty string.
		if( m_Messages.TryGetValue( id, out texts ) && Property.LanguageIndex < texts.Length )
		{
			return texts[ Property.LanguageIndex ];
		}
		return string.Empty;
	}

	//-----------------------------------------------------
	/// <summary>
	/// リザルト画面を作って開く
	/// </summary>
	//-----------------------------------------------------
	public void CreateResult( string value, string className, bool newRecord )
	{
		SetLabel( Result, "Distance", value );
		SetLabel( Result, "Class", className );
		// Blanks the board, which ShowRanking fills while the screen is active.
		SetLabel( Result, "RankingBoard", string.Empty );
		Result.transform.FindChild( "NewRecord" ).gameObject.SetActive( newRecord );
		Result.Open();
	}

	//-----------------------------------------------------
	/// <summary>
	/// 開いている画面にランキングを表示
	/// </summary>
	//-----------------------------------------------------
	public void ShowRanking( string text )
	{
		if( Title.gameObject.activeSelf ) SetLabel( Title, "RankingBoard", text );
		if( Result.gameObject.activeSelf ) SetLabel( Result, "RankingBoard", text );
	}

	void SetLabel( UIScreen screen, string path, string text )
	{
		screen.transform.FindChild( path ).GetComponent<exSpriteFont>().text = text;
	}
}
