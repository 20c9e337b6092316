/*
 * Loads map data assets into an array and maptip and arrange prefabs into static dictionaries
 * during Awake. It picks the next map with a weighted dice roll and keeps a pool of instantiated
 * maptips per maptip number. CreateMaptipPool must run after Awake has filled MaptipPrefabs and
 * before GetNonUseTip or AddNonUseTip, which index the pool by number and throw
 * KeyNotFoundException for a number with no list. SetMaptipActive switches every pooled tip and,
 * through GameController, the arrange data and cache visibility. After one call with false, it
 * ignores all later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : MonoBehaviour
{
	public	const	float	BLOCK_WIDTH			= 63.90f;
	public	const	float	BLOCK_HEIGHT		= 63.90f;
	public	const	float	MAP_BLOCK_WIDTH_LENGTH	= 575.100f;
	public	const	float	MAP_BLOCK_HEIGHT_LENGTH	= 958.50f;
	

	public	GameObject		m_MaptipRoot;
	public	static	int		magicNumber = 0;

	[SerializeField]
	MapList					m_MapList;
	public	MapList			MapList{ get{return m_MapList;}}
	
	[SerializeField]
	MapDataList[]			m_MapDataList = new MapDataList[100];
	public	MapDataList[]	MapData{ get{return m_MapDataList;}}

	private	Dictionary<int, List<MaptipBase>>	m_MaptipPool = new Dictionary<int, List<MaptipBase>>();

	private	bool					m_FirstSet;
	public	static	MapController	Instance = null;
	public	static	Dictionary<int, GameObject>	MaptipPrefabs = new Dictionary<int, GameObject>();
	public	static	Dictionary<int, GameObject>	ArranagePrefabs = new Dictionary<int, GameObject>();
	
	void Awake()
	{
		Instance = this;
		
		m_MaptipRoot = GameObject.Find("Game/Maptip");
		
		int mapdatalength = m_MapDataList.Length;
		for(int i = 0 ; i < mapdatalength ; i++)
		{
			// The index is padded to two digits, so slot 3 loads
			// "Map/MapData/MapDataList03.param".
			MapDataList mdl = Resources.Load("Map/MapData/MapDataList" + i.ToString("D2") + ".param", typeof(MapDataList)) as MapDataList;
			if( mdl != null )
			{
				m_MapDataList[i] = mdl;
			}
		}
		
		// Numbers 0 to 999 are probed, and missing prefabs are skipped, so the keys can have gaps;
		// for example, 5 gives "Maptip_05" and 123 gives "Maptip_123".
		for(int i = 0 ; i < 1000 ; i++)
		{
			GameObject go = Resources.Load("Prefabs/Map/Maptip/Maptip_" + i.ToString("D2"), typeof(GameObject)) as GameObject;
			if( go != null )
			{
				// The dictionaries are static and outlive this instance, so an old entry is
				// removed first; otherwise Add would throw on a key that is already present.
				if( MaptipPrefabs.ContainsKey(i) )
				{
					MaptipPrefabs.Remove(i);
				}
				MaptipPrefabs.Add(i, go);
			}
		}
		
		for(int i = 0 ; i < 1000 ; i++)
		{
			GameObject go = Resources.Load("Prefabs/Map/Arrange/Arrange_" + i.ToString("D2"), typeof(GameObject)) as GameObject;
			if( go != null )
			{
				if( ArranagePrefabs.ContainsKey(i) )
				{
					ArranagePrefabs.Remove(i);
				}
				ArranagePrefabs.Add(i, go);
			}
		}
	}
	
	public	int	GetNextMap(int index, int nextMapIndex = -1)
	{
		// An empty map list yields -1 instead of rolling.
		if( m_MapList.Param.Length <= 0 )
		{
			return -1;
		}
		
		// Weight rows are read only up to the last column; any larger index uses that column.
		if( index >= MapList.MAP_TABLE_MAX )
		{
			index = MapList.MAP_TABLE_MAX - 1;
		}
		
		int[]	per = new int[m_MapList.Param.Length];
		for( int i = 0 ; i < m_MapList.Param.Length ; i++ )
		{
			// The entry equal to nextMapIndex gets zero weight; with the default of -1, every
			// entry keeps its weight from the chosen column.
			if( (nextMapIndex != i) || (i == -1) )
			{
				per[i] = m_MapList.Param[i].Per[index];
			}
			else
			{
				per[i] = 0;
			}
		}
		return Common.Dice(per, per.Length);
	}
	
	public	MaptipBase	GetNonUseTip(int maptip)
	{
		// The oldest free tip is taken from the front, and null is returned when that number's
		// list is empty.
		List<MaptipBase>	maptipList = m_MaptipPool[maptip];
		MaptipBase	maptipBase = null;
		if( maptipList.Count > 0 )
		{
			maptipBase = maptipList[0];
			maptipList.RemoveAt(0);
			return maptipBase;
		}
		return null;
	}
	
	public	void	AddNonUseTip(MaptipBase maptip)
	{
		List<MaptipBase>	maptipList = m_MaptipPool[maptip.GetMaptipNo()];
		maptipList.Add(maptip);
	}
	
	public	void	CreateMaptipPool(int[] count)
	{
		GameObject	obj = null;
		MaptipBase	mapBase = null;
		int	index = 0;
		
		// Prefab numbers are assumed to run from 0 to Count-1, and count must have at least that
		// many entries; a second call throws because Add meets keys that already exist.
		for( int no = 0 ; no < MaptipPrefabs.Count ; no++ )
		{
			List<MaptipBase>	maptipList = new List<MaptipBase>();
			index = count[no];
			// Each number is capped at 270 instances, so a request of 300 creates 270.
			if( index >= 270 )
			{
				index = 270;
			}
			for( int i = 0 ; i < index ; i++ )
			{
				obj = Instantiate(MaptipPrefabs[no]) as GameObject;
				obj.transform.parent = m_MaptipRoot.transform;
				mapBase = obj.GetComponent<MaptipBase>();
				// New tips start in use, with colliders on and the Stage layer.
				mapBase.SetUse(true);
				maptipList.Add(mapBase);
			}
			m_MaptipPool.Add(no, maptipList);
		}
	}
	
	public	void	SetMaptipActive(bool act)
	{
		List<MaptipBase>	maptipList = null;
		
		if( m_FirstSet )
		{
			return;
		}
		if( !act )
		{
			m_FirstSet = true;
		}
		
		foreach(var map in m_MaptipPool)
		{
			maptipList = map.Value;
			int	maptipCount = maptipList.Count;
			for( int i = 0 ; i < maptipCount ; i++ )
			{
				maptipList[i].SetUse(act);
			}
		}
		
		GameController.Instance.SetArrangeDataVisible(act);
		GameController.Instance.SetChacheVisible(act);
	}
}
