// Stand-in for Orthello's OTSound: a sound started by name; it joins OTSounds.instance.sounds, whose Update plays it once on an AudioSource and removes it when done.
using UnityEngine;

public class OTSound
{
	public enum MessageType { HasDelay, Wait, Play, Playing, Repeat, Expired, Destroy }

	public int tick;

	OTSoundClip m_pClip;
	AudioSource m_pSource;

	// Plays the clip of that name (any case) from OTSounds; without OTSounds or such a clip nothing plays.
	public OTSound(string strName)
	{
		OTSounds pSounds = OTSounds.instance;
		if (pSounds == null) { return; }
		if (pSounds.lookup.TryGetValue(strName.ToLower(), out m_pClip) == false)
		{
			Debug.LogWarning("OTSound : no sound clip " + strName);
			return;
		}
		pSounds.sounds.Add(this);
	}

	public bool ready
	{
		get { return m_pClip.ready; }
	}

	public bool isPlaying
	{
		get { return m_pSource != null && m_pSource.isPlaying; }
	}

	// A sound made by name has no delay, no repeat and no time limit: it plays once to its end.
	public bool _boolMessage(MessageType eMessage, float fValue = 0f)
	{
		switch (eMessage)
		{
		case MessageType.Play:
			m_pSource = OTSounds.instance.gameObject.AddComponent<AudioSource>();
			m_pSource.clip = m_pClip.clip;
			m_pSource.Play();
			return true;
		case MessageType.Destroy:
			if (m_pSource != null)
			{
				m_pSource.Stop();
				Object.Destroy(m_pSource);
			}
			OTSounds.instance.sounds.Remove(this);
			return true;
		}
		return false;
	}
}
