/*
 * Static settings for identifiers, the API endpoint, save version, language and debug flags. The
 * static constructor runs init. When release is true, init replaces the save version, enables
 * analytics, turns off debug output, selects the production API address and applies the
 * English-build identifier.
 */
using UnityEngine;

/// <summary>
/// 定数プロパティ
/// </summary>
public static class	Property
{
	public static string	BundleIdentifier	= "com.example.runner";
	public static bool		enBinary			= true;
	public static string	enIdentifier		= "com.example.runner";

    public static string DEVELOPMENT_API_URL = "https://stg.api.example/";
    public static string PRODUCTION_API_URL = "https://api.example/";
    public static string SAVE_VERSION = "10011";
	public static bool release = true;
	public static SystemLanguage language = SystemLanguage.English;			// 動いてる端末の使用言語
	public static SystemLanguage targetLanguage = SystemLanguage.English;	// override用（端末の言語と関係なくgameの設定に依存）
	public static int	LanguageIndex	= 1;
	public static bool analytics = false;
	public static bool debugMax = false;
	public static bool debugLog = true;
	static Property()
	{
        init();
	}
	
	/// <summary>
	/// セーブバージョン
	/// </summary>
	/// <returns>The version.</returns>
	public static string SaveVersion()
	{
		// The suffix is appended to whatever init left in SAVE_VERSION, so a release build returns
		// "9999_".
		return SAVE_VERSION + "_";
	}

	/// <summary>
	/// リリースするかしないかで定数の中身が変わる
	/// </summary>
	public static void init()
	{
		if (release)
		{
			SAVE_VERSION = "9999";
			analytics = true;
			debugMax = false;
			debugLog = false;
            // Static field initializers, including ApiUrl's development default, run before the
            // static constructor body, so this assignment takes precedence.
            ApiUrl = PRODUCTION_API_URL;
			if( enBinary )
			{
				BundleIdentifier = enIdentifier;
			}
		}
	}
	
	/// <summary>
	/// 基本の縦横比
	/// </summary>
	public static Vector3 screen = new Vector3(480.0f, 800.0f, 0.0f);

    /// <summary>
    /// api通信で利用するアドレス
    /// 
    /// 開発境はDEVELOPMENT_API_URLを設定すればOK
    /// </summary>
    public static string ApiUrl = DEVELOPMENT_API_URL;
}
