using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// データクラス基本（Resources から読むマスタデータ）
/// </summary>
//-----------------------------------------------------
public class DataClassBase : ScriptableObject
{
}
