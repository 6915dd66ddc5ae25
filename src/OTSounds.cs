using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Also runs in edit mode, but lookup is filled only while playing.
/// </summary>
[ExecuteInEditMode]
public class OTSounds : MonoBehaviour
{
    public bool mute; //whether mute all sounds

    static OTSounds _instance; //object reference

    public OTSoundClip[] soundClips; //array for sound clips asset (from Editor)

    public float volume = 1.0f; //global volume (multiply with sound volume)

    public Dictionary<string, OTSoundClip> lookup = new Dictionary<string, OTSoundClip>();  //lookup table for clip indexed by name
    public List<OTSound> sounds = new List<OTSound>();  //list to hold sounds that are playing

    public static OTSounds instance //object reference property
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // The last Awake wins if several instances exist.
        _instance = this;   //set singleton

        if (Application.isPlaying)
        {
            //copy array to lookup table for runtime indexing by name
            if (soundClips != null)
            {
                for (int i = 0; i < soundClips.Length; i++)
                {
                    // Starts web downloads before the clip is registered.
                    soundClips[i].Load();

                    // Names are lowercased, so lookups are case-insensitive. The first clip with a
                    // given name wins, and a null name throws.
                    if (!lookup.ContainsKey(soundClips[i].name.ToLower()))
                    {
                        lookup.Add(soundClips[i].name.ToLower(), soundClips[i]);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //limits
        if (volume < 0) volume = 0;
        // Clamped to 0..1 every frame, even outside play mode.
        if (volume > 1) volume = 1;

        if (Application.isPlaying)
        {
            //audio listener volume
            
            float listenvol = 0.0f;
            if (mute == false)
                listenvol = volume;

            // Mute sets the listener to 0 instead of stopping sounds. Writes only on change.
            if (listenvol != AudioListener.volume)
            {
                AudioListener.volume = listenvol;   //update listener
            }
        }

        //update sounds
        int i = 0;
        while (i < sounds.Count)
        {
            OTSound snd = sounds[i];

            // Unready sounds stay in the list and are retried next frame.
            if (snd.ready == false) { i++; continue; }   //if clip not ready yet in web async load

            // No i++ here, so the same sound is handled again this frame at tick 1.
            if (snd.tick == 0)
            {
                snd.tick = 1;
                continue;
            }

            // The first real pass plays at once when there is no delay.
            if (snd.tick == 1)
            {
                if (snd._boolMessage(OTSound.MessageType.HasDelay) == false)
                    snd._boolMessage(OTSound.MessageType.Play); //if no delay, play sound
            }

            snd.tick++;

            // The delay counts down by deltaTime, and the sound plays in the frame it runs out.
            if (snd._boolMessage(OTSound.MessageType.HasDelay) == true)
            {
                snd._boolMessage(OTSound.MessageType.Wait, Time.deltaTime);

                //play after delay
                if (snd._boolMessage(OTSound.MessageType.HasDelay) == false)
                {
                    snd._boolMessage(OTSound.MessageType.Play);
                }
            }
            else
            {
                //play and repeat logic
                snd._boolMessage(OTSound.MessageType.Playing, Time.deltaTime);

                if (snd.isPlaying == false)
                {
                    //should sound repeat/loop or destroy
                    if (snd._boolMessage(OTSound.MessageType.Repeat) == false)
                    {
                        snd._boolMessage(OTSound.MessageType.Destroy);  //sound has finished its actions, remove it
                        // i stays put. If Destroy takes the sound out of the list, the next sound
                        // has moved into slot i.
                        continue;
                    }
                }
                else
                {
                    //destroy sound after specified amount of time if sound is still playing
                    if (snd._boolMessage(OTSound.MessageType.Expired))
                    {
                        snd._boolMessage(OTSound.MessageType.Destroy);
                        continue;
                    }
                }
            }

            i++;
        }
    }

}
