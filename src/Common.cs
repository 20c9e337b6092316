using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// 共通処理
/// </summary>
//-----------------------------------------------------
public static class Common
{
	//-----------------------------------------------------
	/// <summary>
	/// プレハブの複製を親の下に作る（ローカル座標は原点）
	/// </summary>
	//-----------------------------------------------------
	public static GameObject AddChild( GameObject parent, GameObject prefab )
	{
		GameObject go = Object.Instantiate( prefab ) as GameObject;
		if( go != null && parent != null )
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	//-----------------------------------------------------
	/// <summary>
	/// 重みで添字を選ぶ（重みの合計が 0 なら -1）
	/// </summary>
	//-----------------------------------------------------
	public static int Dice( int[] weights, int count )
	{
		int sum = 0;
		for( int i = 0; i < count; i++ )
		{
			sum += weights[ i ];
		}
		if( sum <= 0 )
		{
			return -1;
		}

		int value = Random.Range( 0, sum );
		for( int i = 0; i < count; i++ )
		{
			value -= weights[ i ];
			if( value < 0 )
			{
				return i;
			}
		}
		return -1;
	}

	//-----------------------------------------------------
	/// <summary>
	/// このフレームで戻るキーが離されたか
	/// </summary>
	//-----------------------------------------------------
	public static bool IsEscapeUp()
	{
		return Input.GetKeyUp( KeyCode.Escape );
	}
}
