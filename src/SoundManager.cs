/*
 * Singleton, found or created on first use, that plays one-shot effects through the object's
 * AudioSource and looping music through a second AudioSource added in Awake. Clips are loaded from
 * Resources, and each play method returns at once unless the matching MyGameManager setting equals
 * 1. Calling without a name replays the last clip loaded.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

	AudioSource Audio;
	AudioSource BGMAudio;
	AudioClip Effect_Sound;
	AudioClip BGM_Sound;

	static SoundManager instance = null;
	/// <summary>
	/// Finds a GameObject named SoundManager and uses its component; if none exists, it creates one
	/// and adds the component and an AudioSource.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null) 
			{
				GameObject go = GameObject.Find("SoundManager");
				if(go != null) // 已经发现了SoundManager, 使用SoundManager.Instance.XXX调用方法
				{
					instance = go.GetComponent<SoundManager>();
				}
				else // 没有发现SoundManager的Object, 需要创建..
				{
					go = new GameObject("SoundManager");
					instance = go.AddComponent<SoundManager>();
					go.AddComponent<AudioSource>(); //如果没有audiosource组件的话自动添加..
				}
				
			}
			return instance;
		}
	}

	void Awake()
	{
		Audio = gameObject.GetComponent<AudioSource> ();
		// A separate source lets PlayOneShot effects and the looping music play without replacing
		// each other's clip.
		BGMAudio = gameObject.AddComponent<AudioSource> ();
		if(BGMAudio !=null)
		{
			BGMAudio.loop = true;
		}
	}

	public void Play_Effect_Sound(string soundname = null)
	{
		if (MyGameManager.GetGI ().GetSound () != 1)
			return;
		if(soundname != null)
		{
			// Drops the previous effect clip and asks Resources to unload unused assets before
			// loading the new one.
			Destroy ();
			string soundNameF = "Sounds/Effect_Sound/"+soundname;
			Effect_Sound = (AudioClip)Resources.Load(soundNameF);
		}
		if(Effect_Sound != null)
		{
			Audio.PlayOneShot(Effect_Sound);
		}
	}

	public void Play_BGM_Sound(string bgmname = "")
	{
		if (MyGameManager.GetGI ().GetBGM () != 1)
			return;

		if(bgmname.Length > 0)
		{
			DestoryBGM();
			string bgmnameF = "Sounds/"+bgmname;
			BGM_Sound = Resources.Load<AudioClip>(bgmnameF);
		}
		if(BGM_Sound != null)
		{
			BGMAudio.clip = BGM_Sound;
			// Volume is reset to half on every play.
			BGMAudio.volume = 0.5f;
			BGMAudio.Play();
		}
	}

	/// <summary>
	/// Stops only when a music clip is loaded, then releases it.
	/// </summary>
	public void Stop_BGM_Sound()
	{
		if(BGM_Sound != null)
		{
			BGMAudio.Stop();
			DestoryBGM();
		}
	}

	/// <summary>
	/// Clears the music reference so the following UnloadUnusedAssets can release that clip.
	/// </summary>
	void DestoryBGM()
	{
		BGM_Sound = null;
		Resources.UnloadUnusedAssets ();
	}

	public void Destroy()
	{
		Effect_Sound = null;
		Resources.UnloadUnusedAssets ();
	}
}
