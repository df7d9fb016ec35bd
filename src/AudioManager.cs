/*
 * Keeps a game-wide mute flag in GameGlobalVar and applies it to the AudioSources that exist when
 * it is called. MuteAll flips the flag and reapplies it.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    // Use this for initialization
    void Start()
    {
    
    }

    public void Mute(bool mute)
    {
        GameGlobalVar.s_GameMute = mute;
        // Only sources found at this moment are changed. Sources created later keep their own mute
        // setting.
        AudioSource[] objects = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioObject in objects)
        {
            audioObject.mute = GameGlobalVar.s_GameMute;
        }
    }

    public void MuteAll()
    {
        GameGlobalVar.s_GameMute = !GameGlobalVar.s_GameMute;
        Mute(GameGlobalVar.s_GameMute);
    }


}
