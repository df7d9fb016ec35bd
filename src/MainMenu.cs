/*
 * Main menu panel. Enabling it restarts the menu music, and the toggle drives the AudioManager
 * mute. OnPlay goes to Intro until ShowIntro is set, and to Map after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu :MonoBehaviour, IPanel
{

    public Toggle muteAllRef;
    public AudioManager audioMagRef;
    public SoundManager soundManager;

    void Start()
    {
        // The cross-promotion shows only while LogoScenePlayed is true; OnPlay sets it to false.
        if(PlayerPrefsX.GetBool("LogoScenePlayed"))
        {
            CrossPromotion.Instance.ShowPromotion(1);
           
            
        }	
    }

    void OnEnable()
    {
        soundManager.Init();
        soundManager.PlayMenuSound();
    }

    public void MuteMain()
    {
        audioMagRef.Mute(muteAllRef.isOn);
    }

    public void OnPlay()
    {
        
        if (!PlayerPrefsX.GetBool("ShowIntro", false))
        {
            Singleton<PanelManager>.Instance.m_PanelStack.Push("Intro");
        }
        else
        {
            Singleton<PanelManager>.Instance.m_PanelStack.Push("Map");

        }
        Singleton<PanelManager>.Instance.OnChange();
        PlayerPrefsX.SetBool("LogoScenePlayed", false);
    }

    public void OnBack()
    {
    }

    public void OnNext()
    {

    }
}
