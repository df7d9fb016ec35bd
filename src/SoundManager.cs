/*
 * Plays sound through two AudioSource components on this object. Source 0 carries menu and level
 * music, and source 1 carries the roar and the footsteps. Init must run first, because it fills
 * audioSources. Every other method uses index 0 or 1 and does nothing while playSounds is false.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip MenuSound;
    public AudioClip[] LevelSound;
    public AudioClip DinoSteps;
    public AudioClip DinoRoar;

    AudioSource[] audioSources;
    public bool playSounds = true;

    public void Init()
    {
        audioSources = GetComponents<AudioSource>();
        // Any call to Init turns sounds back on.
        playSounds = true;
    }

    public void Stop()
    {
        if (playSounds)
        {
            audioSources[0].Stop();
            audioSources[0].clip = null;

            audioSources[1].clip = null;
            audioSources[1].Stop();
        }
    }

    public void PlayMenuSound()
    {
        if (playSounds)
        {
            audioSources[0].Stop();
            audioSources[0].clip = MenuSound;
            audioSources[0].loop = true;
            audioSources[0].Play();
        }
    }

    public void PlayLevelSound(int index)
    {
        if (playSounds)
        {
            audioSources[0].Stop();
            audioSources[0].clip = LevelSound[index];
            // Loop is not set here, so the clip keeps whatever loop value source 0 had before. For
            // example, it is true after PlayMenuSound.
            audioSources[0].Play();
        }
    }

    public void PlayRoarSound()
    {
        if (playSounds)
        {
            // Both effects share source 1, so a roar cuts off looping footsteps and the footsteps
            // cut off a roar.
            audioSources[1].Stop();
            audioSources[1].clip = DinoRoar;
            audioSources[1].loop = false;
            audioSources[1].Play();
        }
    }

    public void PlayDinoStepsSound()
    {
        if (playSounds)
        {
            audioSources[1].Stop();
            audioSources[1].clip = DinoSteps;
            audioSources[1].loop = true;
            audioSources[1].Play();
        }
    }
}
