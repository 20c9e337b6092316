using System;
using System.Collections.Generic;

/// <summary>
///  エディットからセーブ・ロード可能なマップデータ変数
/// </summary>
public class MapDataList : DataClassBase {


    /// <summary>
    /// Maps are 9 columns by 15 rows, so a full grid is 9 × 15 = 135 cells.
    /// </summary>
    public const int MAP_WIDTH = 9;  //! マップの横幅
    public const int MAP_HEIGHT = 15; //! マップの高さ


    /// <summary>
    ///  マップブロックのデータ
    /// </summary>
    [Serializable]
    public class BlockData {

        public int maptipNo; //! クラスリストの要素数
        public int xPosition;  //! マップブロック横座標
        public int yPosition;  //! マップブロック縦座標
    }


    /// <summary>
    ///  配置物のデータ
    /// </summary>
    [Serializable]
    public class ArrangeData {

        public int arrangeNo; //! 要素Ｎｏ
        /// <summary>
        /// Placed objects use float coordinates, unlike the int block positions, so they can sit
        /// between grid cells.
        /// </summary>
        public float xPosition;  //! 配置物横座標
        public float yPosition;  //! 配置物縦座標
    }


    // member
    public List<BlockData> blockData = new List<BlockData>();   //! ブロックの配置データ
    public List<ArrangeData> arrangeData = new List<ArrangeData>();//! 什器等配置物の配置データ
}
