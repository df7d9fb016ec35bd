/*
 * Panel shown after a lost round. On enable it picks a random line from lossTextString and shows
 * the unlocked level count out of MaxLevels. Restart pops this panel and reloads the level. OnHome
 * resets the pieces, hides the banner and pushes the Map panel, and OnShare opens the Android
 * share sheet.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostPanel : MonoBehaviour, IPanel
{
    public GameManager m_gameManager;
    public Text completedLevelTxt;

    public Text lostTxt;

    public string[] lossTextString;

    private void OnEnable()
    {
        // Random.Range with ints excludes Length, so any index it returns is valid; an empty array
        // still makes the lookup throw.
        int random = UnityEngine.Random.Range(0, lossTextString.Length);
        lostTxt.text = lossTextString[random];       
        completedLevelTxt.text = PlayerPrefs.GetInt("unLockedLevel").ToString() + "\t/\t" + GameGlobalVar.MaxLevels;

    }


    public void Restart()
    {
        Singleton<PanelManager>.Instance.m_PanelStack.Pop();
        Singleton<PanelManager>.Instance.OnChange();
        m_gameManager.ReloadLevel();
    }

    public void OnHome()
    {
        m_gameManager.Reset();
        CustomAdmob.Instance.B1Hide();
        Singleton<PanelManager>.Instance.m_PanelStack.Push("Map");
        Singleton<PanelManager>.Instance.OnChange();
    }

    public void OnShare()
    {
        string messageToDisplay = "Dino World";
        string subject = "Escape Challenge";
        string text = "Can you cross all 30 levels? I DARE YOU, I DOUBLE DARE YOU!!! GooglePlay: http://share.example/play";
        string appPackageName = "com.privalor.dino";
        AndroidSocialGate.StartShareIntentWithSubject(messageToDisplay, text, subject, appPackageName);

    }

    public void OnBack()
    {
    }

    public void OnNext()
    {
    }
}
