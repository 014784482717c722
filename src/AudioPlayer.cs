/*
 * Plays an audio clip loaded from Resources by path through one lazily created AudioPlayer that
 * getInstance returns. Both play overloads do nothing when no clip is found, and the GameObject
 * overload also supplies the AudioSource it plays through.
 */
using UnityEngine;

public class AudioPlayer
{
    private static AudioPlayer _instance;

    private AudioPlayer()
    {
    }

    public static AudioPlayer getInstance()
    {
        if (_instance == null)
        {
            _instance = new AudioPlayer();
        }
        return _instance;
    }

    public void play(AudioSource audioSource, string audioFilename)
    {
        AudioClip clip1 = (AudioClip)Resources.Load(audioFilename, typeof(AudioClip));
        if (clip1 != null)
        {
            audioSource.clip = clip1;
            audioSource.Play();
        }
    }

    public void play(GameObject audioGameObject, string audioFilename)
    {
        AudioClip clip1 = (AudioClip)Resources.Load(audioFilename, typeof(AudioClip));
        if (clip1 != null)
        {
            // Reuses the object's existing source, so repeated calls swap its clip instead of
            // adding another source each time.
            AudioSource audioSource = audioGameObject.GetComponent<AudioSource>();
            if (null == audioSource)
            {
                audioSource = audioGameObject.AddComponent<AudioSource>();
            }
            audioSource.clip = clip1;
            audioSource.Play();
        }
    }
}
