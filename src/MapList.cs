/*
 * Holds a serializable array of map entries. Each entry is a map name plus an integer array of
 * MAP_TABLE_MAX slots, read through Per and written one slot at a time by SetPer.
 */
using UnityEngine;
using System;

/// <summary>
/// 	
///     マップ情報のマスタ設定データ
///     csvから作られる
/// 
/// </summary>
public class MapList : DataClassBase {

    public const int MAP_TABLE_MAX = 60;   // 敵グループの最大種類

    [SerializeField]
    private InnerClass[] m_Param;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MapList()
    {
	}


    /// <summary>
    ///  マスタデータのリストを返す
    /// </summary>
    public InnerClass[] Param
    {
        get
        {
            return this.m_Param;
        }
    }



	[Serializable]
	public class InnerClass {

		[SerializeField]
		private string m_MapName = string.Empty;

        /// <summary>
        /// Allocated with MAP_TABLE_MAX slots, all zero, when an entry is constructed.
        /// </summary>
        [SerializeField]
        private int[] m_Per = new int[MAP_TABLE_MAX];

		/// <summary>
		/// マップファイル名
		/// </summary>
		public string MapName {
			get {
                return m_MapName;
			}
			set {
                m_MapName = value;
			}
		}

        /// <summary>
        /// エネミー発生時の発生予定テーブル、差し込む出現パーセンテージの配列
        /// </summary>
        public int[] Per
        {
            get
            {
                return this.m_Per;
            }
        }

        /// <summary>
        /// パーセンテージを差し込む
        /// </summary>
        public void SetPer(int index, int per)
        {
            // There is no bounds check, so an index outside 0 to Length-1 throws
            // IndexOutOfRangeException.
            m_Per[index] = per;
        }


    }
}
