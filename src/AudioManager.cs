/*
 * Keeps a single AudioManager alive across scene loads, gives each configured Sound its own
 * AudioSource, plays effects by name for the other scripts, and copies the soundtrack's playing
 * state into a static flag.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public static AudioManager instance;
    public AudioSource FixedSoundtrack;
    public static bool FixedSoundTrackisPlaying;

    void Update()
    {
    }


    void Awake()
    {
        // A second manager that arrives with a new scene destroys itself and returns before
        // creating sources, so the first instance keeps its sources.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;

        }

    }
    // Start is called before the first frame update
    public void Start()
    {
        
    }

    public void FixedUpdate()
    {
        if (FixedSoundtrack.isPlaying)
            FixedSoundTrackisPlaying = true;
        else if(!FixedSoundtrack.isPlaying)
            FixedSoundTrackisPlaying = false;
    }

    public void PlaySoundtrack()
    {


        FixedSoundtrack.Play();
    }
    public void StopSoundtrack()
    {
        // Pause keeps the playback position, so PlaySoundtrack continues from there.
        FixedSoundtrack.Pause();

    }
    void createAudioSources(Sound[] sounds,float volume)
    {
    }

    public void Play(string name)
    {
        // Takes the first Sound with a matching name; an unknown name logs an error and plays
        // nothing.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogError("Unable to play sound " + name);
            return;
        }
        s.source.Play();
    }
    
}
