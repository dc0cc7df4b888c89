/*
 * Sound holds inspector settings for one named clip, and SoundManager turns each Sound into a live
 * AudioSource when it wakes. Awake adds one AudioSource per Sound to this GameObject and copies
 * clip, volume, pitch, loop and playOnAwake into it. Every public method then scans sounds in
 * order for the first entry whose name matches and acts only on that entry's source. Those methods
 * therefore need Awake to have run first, and a name that matches nothing does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    [Header("___________________________________________________")]

    //add sound for the audio clip
    public string name;
    public AudioClip clip;

    //volume setting
    [Space]
    [Range(0f, 1f)]
    public float volume;

    //pitch setting
    [Space]
    [Range(.01f, 3f)]
    public float pitch;

    //play on awake and loop setting
    [Space]
    public bool playOnAwake;
    public bool loop;

    /// <summary>
    /// Filled in by SoundManager.Awake and null before it runs.
    /// </summary>
    [HideInInspector]
    public AudioSource source;

}

public class SoundManager : MonoBehaviour
{

    //make array for sound list
    public Sound[] sounds;

    // Use this for initialization
    void Awake()
    {
        //setup sound list
        foreach (Sound s in sounds)
        {

            // Each Sound gets its own AudioSource on this GameObject, so different sounds can play
            // at the same time.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;

            //set loop sound
            s.source.loop = s.loop;

            //set play at awake
            s.source.playOnAwake = s.playOnAwake;

        }

    }

    //play sound
    public void aPlay(string name)
    {

        // The first Sound whose name matches wins, so a later entry with the same name is never
        // reached.
        foreach (Sound s in sounds)
        {

            if (s == null)
            {
                Debug.LogWarning("Sound " + name + " not found");
                return;
            }

            // Names are compared by exact, case-sensitive string equality.
            if (s.name == name)
            {
                s.source.Play();

                break;
            }

        }

    }

    //volume setting
    public void aVolumeSet(string name, float vol)
    {

        foreach (Sound s in sounds)
        {

            if (s == null)
            {
                Debug.LogWarning("Sound " + name + " not found");
                return;
            }

            if (s.name == name)
            {
                // Only the live AudioSource changes, and the Sound's own volume field keeps its
                // inspector value.
                s.source.volume = vol;
                break;
            }

        }

    }

    //stop sound
    public void aStop(string name)
    {

        foreach (Sound s in sounds)
        {

            if (s == null)
            {
                Debug.LogWarning("Sound " + name + " not found");
                return;
            }

            if (s.name == name)
            {
                s.source.Stop();
                break;
            }

        }

    }

    //frequency setting
    public void aFrequencySet(string name, float freq)
    {

        foreach (Sound s in sounds)
        {

            if (s == null)
            {
                Debug.LogWarning("Sound " + name + " not found");
                return;
            }

            if (s.name == name)
            {
                // The value goes into AudioSource.pitch, so 2 plays the clip twice as fast and an
                // octave higher.
                s.source.pitch = freq;
                break;
            }

        }

    }


}
