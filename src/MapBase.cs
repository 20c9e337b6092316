/*
 * Builds and streams one vertical map segment from a MapDataList. loadMap must run first: it
 * stores the controller, counts enabled block types, and instantiates every arrangement once,
 * sorted by Y. SetReset then places the segment at index times MAP_BLOCK_HEIGHT_LENGTH and claims
 * a free background sprite. Depending on initFlag, it creates blocks all at once or lets Update
 * stream them from the end of the block data. Blocks are taken from and returned to
 * MapController's pool of unused maptips. Each frame Update also returns blocks 256 units below
 * the player and hides arrangements 384 units below.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------
/// <summary>
/// マップ基本
/// </summary>
//-----------------------------------------------------
public class MapBase : MonoBehaviour
{
	[System.Serializable]
	public class MapInfo
	{
		public MapDataList		data;			// レイアウト情報
	}

	/// <summary>
	/// Map ID from loadMap; SetReset uses it to choose the background.
	/// </summary>
	int						m_Index = -1;		// インデックス
	MapInfo					m_MapInfo;			// レイアウト情報

	List<MaptipBase>		m_BlockData = new List<MaptipBase>();
	/// <summary>
	/// Next layout slot for incremental block creation in Update; -1 stops it.
	/// </summary>
	int						m_BlockIndex = -1;

	List<ArrangeBase>		m_ArrangeData = new List<ArrangeBase>();
	/// <summary>
	/// The same arrangements as m_ArrangeData, ordered by ascending map Y by SortArrange;
	/// activation walks this list.
	/// </summary>
	List<ArrangeBase>		m_ArrangeSort = new List<ArrangeBase>();
	/// <summary>
	/// Next entry of m_ArrangeSort to activate in Update; -1 stops it.
	/// </summary>
	int						m_ArrangeIndex = -1;
	
	Transform				m_Trans;
	Vector3					m_NewPosition = Vector3.zero;
	MapController			m_MapController;

	bool					m_ReleaseFlag = true;

	/// <summary>
	/// Frames to wait before culling starts after activation. It is set to 2, so culling first runs
	/// on the second Update.
	/// </summary>
	int						m_LimitCount;
	/// <summary>
	/// Alternates between 0 and 1 so each culling pass checks every other entry.
	/// </summary>
	int						m_UpdateIndex;

	/// <summary>
	/// Count of enabled blocks in this map by maptip number, filled once by CalcBlock. Maptip
	/// numbers must stay below 60.
	/// </summary>
	int[]					m_MaptipCount = new int[60];

	/// <summary>
	/// Shared by all maps: bumped both when a map loads and each time a block is created.
	/// </summary>
	public static int[ ]	maptipcount = new int[ 60 ];
	public static int[ ]	maptipoffset = new int[ 60 ];

	Transform				m_CameraTrans;

	exSprite				m_BackGround;


	//-----------------------------------------------------
	/// <summary>
	/// 地面[レイアウト]ロード
	/// </summary>
	//-----------------------------------------------------
	public bool loadMap( MapController controller, int mapID, MapDataList dataList )
	{
		m_Index = mapID;
		m_Trans = transform;
		m_MapController = controller;

		// Example: map 5 is named MapDataList_05.
		gameObject.name = "MapDataList_" + mapID.ToString( "D2" );

		m_MapInfo = new MapInfo();
		m_MapInfo.data = dataList;


		// With no data the map keeps no layout, creates nothing and reports failure.
		if( m_MapInfo.data == null )
		{
			m_MapInfo = null;
			return false;
		}
		else
		{
			CalcBlock();
			CreateArrange();
			// Sorting must follow creation, since it reads the created arrangements.
			SortArrange();
		}

		return true;
	}


	//-----------------------------------------------------
	/// <summary>
	/// 初期位置取得
	/// </summary>
	//-----------------------------------------------------
	public Vector3 GetFirstPosition()
	{
		return m_NewPosition;
	}


	//-----------------------------------------------------
	/// <summary>
	/// セットリセット
	/// </summary>
	//-----------------------------------------------------
	public void SetReset( bool act, int initFlag, int index )
	{
		// SetActive is called only when the state changes.
		if( gameObject.activeSelf != act )
		{
			gameObject.SetActive( act );
		}

		if( act )
		{
			m_LimitCount = 2;
			m_UpdateIndex = 0;

			// Example: index 3 puts the segment at y = 3 * MAP_BLOCK_HEIGHT_LENGTH.
			m_NewPosition = MapPosition( index );
			m_Trans.position = m_NewPosition;

			Vector2 offset = Vector2.zero;

			// With initFlag 1, the background chosen by an earlier call is kept.
			if( initFlag != 1 )
			{
				// These map IDs take whichever of the two BackGround01 sprites is inactive,
				// logging an error if both are in use. IDs 11 and 27 use their single sprites, and
				// every other ID takes a free BackGround00 sprite the same way.
				if( m_Index == 12 || m_Index == 13 || m_Index == 14 || m_Index == 15 ||
					m_Index == 16 || m_Index == 17 || m_Index == 18 || m_Index == 19 || m_Index == 20 ||
					m_Index == 23 || m_Index == 28 || m_Index == 29 || m_Index == 30 )
				{
					if( !GameController.Instance.BackGround01_1.gameObject.activeSelf )
					{
						m_BackGround = GameController.Instance.BackGround01_1;
					}
					else if( !GameController.Instance.BackGround01_2.gameObject.activeSelf )
					{
						m_BackGround = GameController.Instance.BackGround01_2;
					}
					else
					{
						Debug.LogError( "A" );
					}
				}
				else if( m_Index == 11 )
				{
					if( GameController.Instance.BackGround03.gameObject.activeSelf )
					{
						Debug.LogError( "C" );
					}
					m_BackGround = GameController.Instance.BackGround03;
				}
				else if( m_Index == 27 )
				{
					if( GameController.Instance.BackGround02.gameObject.activeSelf )
					{
						Debug.LogError( "D" );
					}
					m_BackGround = GameController.Instance.BackGround02;
				}
				else
				{
					if( !GameController.Instance.BackGround00_1.gameObject.activeSelf )
					{
						m_BackGround = GameController.Instance.BackGround00_1;
					}
					else if( !GameController.Instance.BackGround00_2.gameObject.activeSelf )
					{
						m_BackGround = GameController.Instance.BackGround00_2;
					}
					else
					{
						Debug.LogError( "B" );
					}
				}
			}

			if( m_BackGround != null )
			{
				// Example: a segment at y 1000 gets a background offset y of 1480.
				offset.y = m_NewPosition.y + 480.0f;
				m_BackGround.offset = offset;
				if( initFlag == 1 )
				{
					// Only the initFlag 1 path commits the sprite change immediately.
					m_BackGround.Commit();
				}
				m_BackGround.gameObject.SetActive( true );
			}

			// initFlag 0 streams blocks and arrangements over later frames. 1 repositions existing
			// blocks and activates all arrangements now. 2 first creates every block, then does
			// the same as 1.
			if( initFlag == 0 )
			{
				m_BlockIndex = 0;
				m_ArrangeIndex = 0;
			}
			else if( initFlag == 1 )
			{
				BlockUpdate( 0, true );
				ArrangeUpdate( 0, true );
			}
			else if( initFlag == 2 )
			{
				CreateBlock();
				BlockUpdate( 0, true );
				ArrangeUpdate( 0, true );
			}
		}
		else
		{
			if( m_BackGround != null )
			{
				m_BackGround.gameObject.SetActive( false );
			}
			// Both indices are set to -1 so streaming halts before the blocks are released.
			m_BlockIndex = -1;
			m_ArrangeIndex = -1;
			Reset( false );
		}
	}

	void Update()
	{
		m_LimitCount--;
		if( m_LimitCount <= 0 )
		{
			m_LimitCount = 0;

			Player player = GameController.Instance.GetPlayer;
			float yPosition = 0.0f;
			if( player != null )
			{
				yPosition = player.transform.position.y;

				m_UpdateIndex++;
				m_UpdateIndex = m_UpdateIndex % 2;

				// After RemoveAt, i-- followed by i += 2 lands on the entry that was two ahead, so
				// the same parity keeps being checked.
				for( int i = m_UpdateIndex; i < m_BlockData.Count; i += 2 )
				{
					// Example: with the player at y 2000, any block at or below 1744 goes back to
					// the pool.
					if( yPosition - m_BlockData[ i ].GetPosition().y >= 256.0f )
					{
						m_MapController.AddNonUseTip( m_BlockData[ i ] );
						m_BlockData[ i ].SetUse( false );

						m_BlockData.RemoveAt( i );
						i--;

					}
				}

				for( int i = m_UpdateIndex; i < m_ArrangeData.Count; i += 2 )
				{
					if( m_ArrangeData[ i ].GetVisible() )
					{
						if( yPosition - m_ArrangeData[ i ].GetPosition().y >= 384.0f )
						{
							// Hiding arrangement 21 also deactivates the shared gate object.
							if( m_ArrangeData[ i ].GetMaptipNo() == 21 &&
								GameController.GateObject != null )
							{
								GameController.GateObject.SetActive( false );
							}
							m_ArrangeData[ i ].SetVisible( false );
						}
					}
				}
			}
		}

		// ブロックの更新
		if( m_BlockIndex != -1 )
		{
			m_BlockIndex = BlockUpdate( m_BlockIndex, false );
		}

		// アレンジの更新
		if( m_ArrangeIndex != -1 )
		{
			m_ArrangeIndex = ArrangeUpdate( m_ArrangeIndex, false );
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// リセット
	/// </summary>
	//-----------------------------------------------------
	public void Reset( bool act )
	{
		if( !act )
		{
			// Blocks go back to the pool only on deactivation; arrangements are kept and just
			// shown or hidden.
			ReleaseBlock();
		}

		for( int i = 0; i < m_ArrangeSort.Count; i++ )
		{
			// Arrangements are repositioned relative to the segment's position, with their
			// visibility set to act.
			m_ArrangeSort[ i ].ActiveAnimation( m_NewPosition, act );
		}
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// ブロック種別取得
	/// </summary>
	//-----------------------------------------------------
	public int GetBlockKind( int index )
	{
		// index points into m_BlockData, whose newest block sits at 0.
		return m_BlockData[ index ].GetMaptipNo();
	}


	//-----------------------------------------------------
	/// <summary>
	/// マップチップが有効か?
	/// </summary>
	//-----------------------------------------------------
	public static bool CheckEnableBlock( int index )
	{
		// These maptip numbers, and -1, are never counted or created as blocks.
		if( index == 6  || index == 11 || index == 12 ||
			index == 21 || index == -1 )
		{
			return false;
		}
		return true;
	}

	//-----------------------------------------------------
	/// <summary>
	/// ブロック計算
	/// </summary>
	//-----------------------------------------------------
	private void CalcBlock()
	{
		int		maptipNo = -1;

		for( int i = 0; i < m_MapInfo.data.blockData.Count; i++ )
		{
			maptipNo = m_MapInfo.data.blockData[ i ].maptipNo;

			if( CheckEnableBlock( maptipNo ) )
			{
				// Only this load pass updates the per-map count.
				maptipcount[ maptipNo ]++;
				m_MaptipCount[ maptipNo ]++;
			}
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// ブロック生成
	/// </summary>
	//-----------------------------------------------------
	private bool CreateBlock( int index )
	{
		int			maptipNo = -1;
		MaptipBase	maptip = null;

		// index points into the layout data, not into m_BlockData.
		maptipNo = m_MapInfo.data.blockData[ index ].maptipNo;

		if( CheckEnableBlock( maptipNo ) )
		{
			maptipcount[ maptipNo ]++;

			// 未使用のものを探す
			maptip = m_MapController.GetNonUseTip( maptipNo );

			// With no free maptip of this type the call returns false, after the shared count has
			// already been bumped.
			if( maptip != null )
			{
				maptip.Init( maptipNo, m_MapInfo.data.blockData[ index ].xPosition, m_MapInfo.data.blockData[ index ].yPosition, true );
			
				// Inserted at the front, so BlockUpdate finds the block it just created at index
				// 0.
				m_BlockData.Insert( 0, maptip );
				return true;
			}
		}
		return false;
	}


	//-----------------------------------------------------
	/// <summary>
	/// ブロック生成(一括)
	/// </summary>
	//-----------------------------------------------------
	private void CreateBlock()
	{
		for( int i = 0; i < m_MapInfo.data.blockData.Count; i++ )
		{
			CreateBlock( i );
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// ブロック削除(一括)
	/// </summary>
	//-----------------------------------------------------
	private void ReleaseBlock()
	{
		for( int i = 0; i < m_BlockData.Count; i++ )
		{
			// Each block is handed back to the controller's pool and marked unused before the list
			// is emptied.
			m_MapController.AddNonUseTip( m_BlockData[ i ] );
			m_BlockData[ i ].SetUse( false );
		}

		m_BlockData.Clear();
	}

	//-----------------------------------------------------
	/// <summary>
	/// アレンジ並び替え
	/// </summary>
	//-----------------------------------------------------
	private void SortArrange()
	{
		float			y = 0.0f;
		float			next = 0.0f;
		ArrangeBase		work = null;
		// Sorting works on an array copy, so m_ArrangeData keeps its load order.
		ArrangeBase		[] temp = new ArrangeBase[ 100 ];

		// 順番固定
		for( int i = 0; i < temp.Length && i < m_ArrangeData.Count; i++ )
		{
			temp[ i ] = m_ArrangeData[ i ];
		}

		// Yポジション順に入れ替え
		for( int i = 0; i < m_ArrangeData.Count; i++ )
		{
			// Exchange sort by ascending Y, where y tracks the smallest value seen for slot i.
			// Example: Ys 5, 2, 8 swap slots 0 and 1 to give 2, 5, 8.
			y = temp[ i ].GetYPosition();

			for( int j = i + 1; j < m_ArrangeData.Count; j++ )
			{
				next = temp[ j ].GetYPosition();
				if( y > next )
				{
					y = next;
					work = temp[ i ];
					temp[ i ] = temp[ j ];
					temp[ j ] = work;
				}
			}
		}

		// リストに詰め込む
		for( int i = 0; i < temp.Length && i < m_ArrangeData.Count; i++ )
		{
			// Appends to m_ArrangeSort, as CreateArrange does to m_ArrangeData, so both lists grow
			// with each load.
			m_ArrangeSort.Add( temp[ i ] );
		}
	}

	//-----------------------------------------------------
	/// <summary>
	/// アレンジ生成
	/// </summary>
	//-----------------------------------------------------
	private void CreateArrange()
	{
		int		arrangeNo = -1;

		for( int i = 0; i < m_MapInfo.data.arrangeData.Count; i++ )
		{
			arrangeNo = m_MapInfo.data.arrangeData[ i ].arrangeNo;

			// -1 marks an empty slot; any other number indexes MapController.ArranagePrefabs.
			if( arrangeNo != -1 )
			{
				GameObject obj = Instantiate( MapController.ArranagePrefabs[ arrangeNo ] ) as GameObject;
				// Arrangements are parented under the controller's maptip root.
				obj.transform.parent = m_MapController.m_MaptipRoot.transform;

				if( obj != null )
				{
					ArrangeBase arrange = null;

					arrange = obj.GetComponent<ArrangeBase>();
					if( arrange != null )
					{
						// Arrangements start with act false; SetReset or Update activates them
						// later.
						arrange.Init(
							arrangeNo,
							m_MapInfo.data.arrangeData[ i ].xPosition,
							m_MapInfo.data.arrangeData[ i ].yPosition,
							false );
					}

					if( arrangeNo == 21 )
					{
						// When several arrangements use number 21, the last one created becomes
						// the gate.
						GameController.GateObject = arrange.gameObject;
					}

					m_ArrangeData.Add( arrange );
				}
			}
		}
	}

	//-----------------------------------------------------
	/// <summary>
	/// ブロック更新
	/// </summary>
	//-----------------------------------------------------
	private int BlockUpdate( int index, bool flag )
	{
		if( m_CameraTrans == null )
		{
			m_CameraTrans = Camera.mainCamera.transform;
		}
		// Returned to the caller as the next start slot; -1 ends incremental creation.
		int next = index;						// 次を試す ( -1だと今回でおしまい )
		int count = 0;

		// At most one block is forced per call; more are created only while in camera range.
		int createCount = 1;					// 1フレームの生成数

		Vector3 pos = m_NewPosition;
		float height = m_CameraTrans.position.y;

		if( m_CameraTrans == null )
		{
			return next;
		}

		// 生成
		if( !flag )
		{
			for( int i = index; i < 135; i++ )
			{
				// Slots run backwards from the end of the layout data, so i = 0 reads the last
				// entry.
				count = m_MapInfo.data.blockData.Count - 1 - i;
				if( !CheckEnableBlock( m_MapInfo.data.blockData[ count ].maptipNo ) )
				{
					continue;
				}
				pos = m_NewPosition + MaptipPosition( m_MapInfo.data.blockData[ count ].xPosition, m_MapInfo.data.blockData[ count ].yPosition, 0.0f );

				// The first enabled block is always created; later ones need a y within 600 units
				// above the camera. Example: with the camera at y 1000, blocks up to y 1600
				// qualify.
				if( height + 600.0f >= pos.y ||
					createCount > 0 )
				{
					if( CreateBlock( count ) )
					{
						m_BlockData[ 0 ].SetPosition(
								m_NewPosition,
								MaptipPosition( m_BlockData[ 0 ].m_XPosition, m_BlockData[ 0 ].m_YPosition, m_BlockData[ 0 ].transform.position.z )
							);
					}

					createCount--;

					// 次回ナンバー設定
					next = i + 1;
					// Slot 134 is the last one walked; after it, creation stops.
					if( i >= 134 )
					{
						next = -1;
					}
				}
				else if( createCount <= 0 )
				{
					break;
				}
			}
		}
		// リセット
		else
		{
			// Reset mode creates nothing and returns index unchanged, only re-placing existing
			// blocks.
			for( int i = 0; i < m_BlockData.Count; i++ )
			{
				m_BlockData[ i ].SetPosition(
						m_NewPosition,
						MaptipPosition( m_BlockData[ i ].m_XPosition, m_BlockData[ i ].m_YPosition, m_BlockData[ i ].transform.position.z )
					);
			}
		}

		return next;
	}


	//-----------------------------------------------------
	/// <summary>
	/// アレンジ更新
	/// </summary>
	//-----------------------------------------------------
	private int ArrangeUpdate( int index, bool flag )
	{
		int		next = 0;

		if( flag )
		{
			for( int i = 0; i < m_ArrangeSort.Count; i++ )
			{
				m_ArrangeSort[ i ].ActiveAnimation( m_NewPosition, true );
			}
		}
		else
		{
			// Activates one arrangement per call and returns -1 after the last one. With an empty
			// list it returns 0 and does nothing.
			for( int i = index; i < index + 1 && i < m_ArrangeSort.Count; i++ )
			{
				m_ArrangeSort[ i ].ActiveAnimation( m_NewPosition, true );

				next = i + 1;
				if( i == m_ArrangeSort.Count - 1 )
				{
					next = -1;
				}
			}
		}

		return next;
	}

	public int GetMaptipCount( int index )
	{
		return m_MaptipCount[ index ];
	}

	public int GetBlockDataNum()
	{
		return m_BlockData.Count;
	}


	//-----------------------------------------------------
	/// <summary>
	/// アレンジ可視設定 (一括)
	/// </summary>
	//-----------------------------------------------------
	public void AllArangeVisible( bool visible )
	{
		for( int i = 0; i < m_ArrangeData.Count; i++ )
		{
			// Passes the clear flag, so each arrangement's world x and y are zeroed as well.
			m_ArrangeData[ i ].SetVisible( visible, true );
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// マップ配置位置計算
	/// </summary>
	//-----------------------------------------------------
	public static Vector3 MapPosition( int index )
	{
		// Segments stack upward: index 0 sits at y 0, index 1 at one MAP_BLOCK_HEIGHT_LENGTH, and
		// so on.
		return new Vector3( 0, index * MapController.MAP_BLOCK_HEIGHT_LENGTH, 0 );
	}

	//-----------------------------------------------------
	/// <summary>
	/// マップチップ配置位置計算
	/// </summary>
	//-----------------------------------------------------
	public static Vector3 MaptipPosition( int x, int y, float z )
	{
		// Row y counts down from the segment top, so y 0 gives MAP_BLOCK_HEIGHT_LENGTH -
		// BLOCK_HEIGHT. Column x steps by BLOCK_WIDTH, starting at 31.95 - 287.55002.
		return new Vector3( x * MapController.BLOCK_WIDTH - 287.55002f + 31.95f, MapController.MAP_BLOCK_HEIGHT_LENGTH - ( y + 1 ) * MapController.BLOCK_HEIGHT, z );
	}
}
