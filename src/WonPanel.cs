/*
 * Fills the win screen each time it is enabled and routes the Next button: OnEnable records the
 * highest level reached in PlayerPrefs, shows a random message, the unlocked count and the elapsed
 * time from GameManager, and posts two progress events. OnNext either returns to the Map panel
 * after a stage's last level or advances to the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class WonPanel : MonoBehaviour, IPanel
{
    public GameManager m_gameManager;
    public Text timeText;
    public Text winText;
    public Text levelUnlockedText;
    public string[] winingText;
    private int unLockedLevel;

    void OnEnable()
    {
        // Random.Range with ints excludes the upper bound, so this picks 0 to 5, or 6 to 8 past
        // the level stored at StageMaxLevelIndex[3]; winingText therefore needs at least nine
        // entries.
        int RandomIndex = Random.Range(0, 6);
        unLockedLevel = PlayerPrefs.GetInt("unLockedLevel");
        if (GameGlobalVar.PlayingLevel > unLockedLevel)
        {
            PlayerPrefs.SetInt("unLockedLevel", GameGlobalVar.PlayingLevel);
        }
        if (GameGlobalVar.PlayingLevel > GameGlobalVar.StageMaxLevelIndex[3])
        {
            RandomIndex = Random.Range(6, 9);
        }
        winText.text = winingText[RandomIndex];
        levelUnlockedText.text = PlayerPrefs.GetInt("unLockedLevel").ToString() + "\t/\t" + GameGlobalVar.MaxLevels;
        timeText.text = Mathf.RoundToInt(m_gameManager.timer).ToString() + "\tsecs";

        MyCustomEvents.PostCustomEvent_ST1_ST2_N_V("PlayerProgressByStage", "Stage_" + GameGlobalVar.GetStageNumber(), "Level_" + PlayerPrefs.GetInt("unLockedLevel").ToString(), 1);
        MyCustomEvents.PostCustomEvent_ST1_ST2_N_V("PlayerProgressByLevel", "All_Levels", "Level_" + PlayerPrefs.GetInt("unLockedLevel").ToString(), 1);
    }

    public void OnBack()
    {
    }

    public void OnNext()
    {
        
        int stageIndex = GameGlobalVar.GetStageNumber();

        // GetStageNumber is treated as 1-based here: stage 1's last level is
        // StageMaxLevelIndex[0].
        if (GameGlobalVar.PlayingLevel == GameGlobalVar.StageMaxLevelIndex[stageIndex - 1])
        {
            CustomAdmob.Instance.B1Hide();
            Singleton<PanelManager>.Instance.m_PanelStack.Push("Map");
            Singleton<PanelManager>.Instance.OnChange();
            m_gameManager.Reset();
            m_gameManager.ResetDino();
     
        }
        else
        {
            GameGlobalVar.PlayingLevel++;
            Singleton<PanelManager>.Instance.m_PanelStack.Pop();
            Singleton<PanelManager>.Instance.OnChange();
            m_gameManager.LoadNextLevel();

        }
    }

}
