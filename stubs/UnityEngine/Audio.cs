// Stand-in for the Unity engine: AudioSource (keeps what plays) and AudioListener.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		AudioClip m_pClip;
		bool m_bLoop;
		float m_fVolume = 1f;
		bool m_bPlaying;
		double m_dStart;

		public AudioClip clip { get { return m_pClip; } set { m_pClip = value; } }
		public bool loop { get { return m_bLoop; } set { m_bLoop = value; } }
		public float volume { get { return m_fVolume; } set { m_fVolume = value < 0f ? 0f : (value > 1f ? 1f : value); } }

		// A looping clip plays until Stop; another plays for its length.
		public bool isPlaying
		{
			get { return m_bPlaying && m_pClip != null && (m_bLoop || EngineHost.s_dTime < m_dStart + m_pClip.m_fLength); }
		}

		public void Play()
		{
			m_bPlaying = true;
			m_dStart = EngineHost.s_dTime;
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		// A one-shot plays over the source's clip and changes nothing it keeps.
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		static float s_fVolume = 1f;

		public static float volume { get { return s_fVolume; } set { s_fVolume = value; } }
	}
}
