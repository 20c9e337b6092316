using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------
/// <summary>
/// サウンド管理
/// BGM は種類ごとに1つ、SE はハンドルごとに子オブジェクト（クリップ名）で鳴らす
/// クリップは名前だけの空の仮素材（1秒）
/// </summary>
//-----------------------------------------------------
public class SoundManager : MonoBehaviour
{
	public enum SOUND_KIND
	{
		BGM_00 = 0,
		BGM_01,

		NUM,
	}

	AudioSource[]					m_Bgm;										// BGM
	Dictionary<int, AudioSource>	m_Se = new Dictionary<int, AudioSource>();	// SE（ハンドル別）
	Dictionary<AudioSource, float>	m_Fade = new Dictionary<AudioSource, float>();	// フェード中（1秒の減衰量）
	HashSet<int>					m_Paused = new HashSet<int>();				// 一時停止中の SE
	int								m_Handle = 0;								// 最後のハンドル

	void Awake()
	{
		m_Bgm = new AudioSource[ (int)SOUND_KIND.NUM ];
		for( int i = 0; i < m_Bgm.Length; i++ )
		{
			m_Bgm[ i ] = CreateSource( ( (SOUND_KIND)i ).ToString() );
			m_Bgm[ i ].loop = true;
		}
	}

	// 子オブジェクトに音源を作る
	AudioSource CreateSource( string name )
	{
		GameObject go = new GameObject( name );
		go.transform.parent = transform;
		return go.AddComponent<AudioSource>();
	}

	public void PlayBGM( string name, float volume = 1.0f, SOUND_KIND kind = SOUND_KIND.BGM_00 )
	{
		AudioSource source = m_Bgm[ (int)kind ];
		m_Fade.Remove( source );
		source.Stop();
		source.clip = AudioClip.Create( name, 44100, 1, 44100, false );
		source.volume = volume;
		source.Play();
	}

	public void StopBGM( string name, float time = 0.0f, SOUND_KIND kind = SOUND_KIND.BGM_00 )
	{
		AudioSource source = m_Bgm[ (int)kind ];
		if( source.clip != null && source.clip.name == name )
		{
			Stop( source, time );
		}
	}

	//-----------------------------------------------------
	/// <summary>
	/// SE 再生（音量が負なら 1、戻り値はハンドル、遅延は使わない）
	/// </summary>
	//-----------------------------------------------------
	public int PlaySE( string name, float volume = -1.0f, float delay = 0.0f, bool loop = false )
	{
		AudioSource source = CreateSource( name );
		source.clip = AudioClip.Create( name, 44100, 1, 44100, false );
		source.volume = ( volume < 0.0f ) ? 1.0f : volume;
		source.loop = loop;
		source.Play();

		m_Handle++;
		m_Se.Add( m_Handle, source );
		return m_Handle;
	}

	public void PauseSE( int handle, bool pause )
	{
		AudioSource source;
		if( m_Se.TryGetValue( handle, out source ) )
		{
			if( pause && source.isPlaying )
			{
				source.Pause();
				m_Paused.Add( handle );
			}
			else if( !pause && m_Paused.Remove( handle ) )
			{
				source.Play();
			}
		}
	}

	public void StopSE( int handle, float time )
	{
		AudioSource source;
		if( m_Se.TryGetValue( handle, out source ) )
		{
			Stop( source, time );
		}
	}

	// 時間をかけて止める（0 ならすぐ）
	void Stop( AudioSource source, float time )
	{
		if( time <= 0.0f )
		{
			source.Stop();
			return;
		}
		m_Fade[ source ] = source.volume / time;
	}

	void Update()
	{
		foreach( AudioSource source in new List<AudioSource>( m_Fade.Keys ) )
		{
			source.volume -= m_Fade[ source ] * Time.deltaTime;
			if( source.volume <= 0.0f )
			{
				m_Fade.Remove( source );
				source.Stop();
			}
		}

		// 鳴り終わった SE を片付ける（一時停止中は残す）
		foreach( int handle in new List<int>( m_Se.Keys ) )
		{
			AudioSource source = m_Se[ handle ];
			if( !source.isPlaying && !m_Paused.Contains( handle ) )
			{
				m_Fade.Remove( source );
				m_Se.Remove( handle );
				Destroy( source.gameObject );
			}
		}
	}
}
