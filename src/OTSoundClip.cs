using System;
using UnityEngine;

[Serializable]
public class OTSoundClip
{
	public string name;							//Sound clip name to be used when playing from script. (Case insensitive)
	public AudioClip clip;						//Unity AudioClip object
	public string url = String.Empty;	 		//Url for .mp3/.ogg type files download using WWW in web builds (supply when building assets, not used in editor)

    /// <summary>
    /// An empty url means the clip was assigned in the editor and is ready at once.
    /// </summary>
    public bool ready
    {
        get
        {
            if (url == String.Empty) return true;

            return clip.isReadyToPlay;
        }
    }

	public void Load() //load web async asset
	{
        if (url != String.Empty)
        {
            WWW www = new WWW(url);
            // Non-3D and streamed, so playback can begin before the download finishes.
            clip = www.GetAudioClip(false, true);
        }
	}
}
