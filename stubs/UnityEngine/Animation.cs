// Stand-in for the Unity engine: the legacy Animation component (plays its clip for the clip's length).
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		AnimationClip m_pClip;
		AnimationClip m_pPlaying;
		double m_dStart;

		public AnimationClip clip { get { return m_pClip; } set { m_pClip = value; } }

		public bool isPlaying
		{
			get { return m_pPlaying != null && EngineHost.s_dTime < m_dStart + m_pPlaying.m_fLength; }
		}

		public bool Play()
		{
			if (m_pClip == null)
				return false;
			m_pPlaying = m_pClip;
			m_dStart = EngineHost.s_dTime;
			return true;
		}

		public void Stop()
		{
			m_pPlaying = null;
		}
	}
}
