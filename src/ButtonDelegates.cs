//-----------------------------------------------------
/// <summary>
/// ボタンが押された・触れられたときのコールバック
/// </summary>
//-----------------------------------------------------
public delegate void OnButtonPressedDelegate( EX2D_Button button );
public delegate void OnButtonTouchedDelegate( EX2D_Button button );
