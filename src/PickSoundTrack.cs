/*
 * On Awake, plays a random background track through the object's AudioSource. ChangeToGameOver
 * swaps in the game-over clip.
 */
using UnityEngine;

public class PickSoundTrack : MonoBehaviour
{
    public AudioClip[] m_bgTracks;
    public AudioClip m_GameOver;

    void Awake()
    {
        SelectInGameBG();
    }

    public void ChangeToGameOver()
    {
        gameObject.GetComponent<AudioSource>().clip = m_GameOver;
        gameObject.GetComponent<AudioSource>().Play();
    }

    public void SelectInGameBG()
    {
        
        // The integer Random.Range excludes its upper bound, so index is 0, 1 or 2, and m_bgTracks
        // needs at least three clips.
        int index = Random.Range(0, 3);
        gameObject.GetComponent<AudioSource>().clip = m_bgTracks[index];
        gameObject.GetComponent<AudioSource>().Play();
    }
}
