/*
 * Four seconds after each enable, pushes Grid onto the PanelManager stack and shows it. It then
 * stores ShowIntro as true and switches gameManager to INGAME.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour, IPanel 
{
    public GameManager gameManager;
    void OnEnable()
    {
        StartCoroutine("AutoPop");
    }

    IEnumerator AutoPop()
    {
        yield return new WaitForSeconds(4);
        Singleton<PanelManager>.Instance.m_PanelStack.Push("Grid");
        Singleton<PanelManager>.Instance.OnChange();
        PlayerPrefsX.SetBool("ShowIntro", true);
        gameManager.SetGameState(GAME_STATES.INGAME);
    }

    public void OnBack()
    {
        
    }
    public void OnNext()
    { 
    }

}
