/*
 * Stage-select map. On enable it reads the unlocked level from PlayerPrefs, copies it into
 * GameGlobalVar.PlayingLevel and derives the stage. It then sets each stage button's animator to
 * Normal for earlier stages, Highlighted or Normal for the current one, and Disabled for later
 * ones. SelectLevelCheck picks the level for the clicked button, and OnNext shows the banner and
 * moves to the Grid, or to the Tutorial before ShowIntro is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapPanel : MonoBehaviour,IPanel
{
    public Button[] StageBtns;

    int currentLevel;
    int unLockedLevel;
    int Stage;

    public GameManager gameManager;

    void OnEnable()
    {
        currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
        unLockedLevel = PlayerPrefs.GetInt("unLockedLevel", 0);

        GameGlobalVar.PlayingLevel = unLockedLevel;
        GameGlobalVar.SetStageNumber();

        InitMapIcons();
      
    }

    void InitMapIcons()
    {
        int stage = GameGlobalVar.GetStageNumber();
        
        int index = 1;
        // StageBtns[index - 1] is the loop's own btn; index is 1-based so it can be compared with
        // the stage number.
        foreach (Button btn in StageBtns)
        {
            if (index < stage)
            {
                StageBtns[index - 1].GetComponent<Animator>().SetTrigger("Normal");
            }
            else if (index == stage)
            {
                if (PlayerPrefsX.GetBool("GameCompleted", false))
                {
                    StageBtns[index - 1].GetComponent<Animator>().SetTrigger("Normal");
                }
                else
                {
                    StageBtns[index - 1].GetComponent<Animator>().SetTrigger("Highlighted");
                }
            }
            else if (index > stage)
            {
                StageBtns[index - 1].GetComponent<Animator>().SetTrigger("Disabled");
            }
            index++;
        }
    }

    public void SelectLevelCheck()
    {
        GameObject currentObj = EventSystem.current.currentSelectedGameObject;
        MapButton map = currentObj.GetComponent<MapButton>();

        if (map != null)
        {
            // A highlighted button is the current stage. If PlayingLevel still equals the unlocked
            // level it moves one past it, so unlocked 7 plays 8. If the unlocked level is the
            // stage's last, play restarts at the stage's first level.
            if (map.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Highlighted"))
            {
                if (unLockedLevel == GameGlobalVar.PlayingLevel)
                {
                    GameGlobalVar.PlayingLevel++;
                }
                else if (unLockedLevel == map.MaxLevel)
                {
                    GameGlobalVar.PlayingLevel = map.MinLevel;
                }
                
                OnNext();
                gameManager.StartGame(GameGlobalVar.PlayingLevel);
                map.GetComponent<Animator>().SetTrigger("Normal");
            }
            else if (unLockedLevel >= map.MinLevel && unLockedLevel < map.MaxLevel)
            {
                GameGlobalVar.PlayingLevel = unLockedLevel;
                gameManager.StartGame(GameGlobalVar.PlayingLevel);
                OnNext();
            }
            else if(unLockedLevel>=map.MaxLevel)
            {
                map.GetComponent<Animator>().SetTrigger("Normal");
                GameGlobalVar.PlayingLevel = map.MinLevel;
                OnNext();
                gameManager.StartGame(GameGlobalVar.PlayingLevel);
            }
            else
            {
                map.GetComponent<Animator>().SetTrigger("Disabled");
               
            }

            Debug.Log(map.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Highlighted"));


        }
    }

    public void OnBack()
    {
        Singleton<PanelManager>.Instance.m_PanelStack.Push("Menu");
        Singleton<PanelManager>.Instance.OnChange();
    }

    public void OnNext()
    {
        // The banner is created the first time and only shown after that.
        if (CustomAdmob.Instance.banner1 == null)
            CustomAdmob.Instance.CreateBannerBottomCenter();
        else
            CustomAdmob.Instance.B1Show();

        if (PlayerPrefsX.GetBool("ShowIntro"))
        {
            Singleton<PanelManager>.Instance.m_PanelStack.Push("Grid");
            Singleton<PanelManager>.Instance.OnChange();
            // Play state is entered only on the Grid path; the Tutorial path leaves gameState
            // unchanged.
            GameGlobalVar.gameState = GAME_STATES.INGAME;
        }
        else
        {
            Singleton<PanelManager>.Instance.m_PanelStack.Push("Tutorial");
            Singleton<PanelManager>.Instance.OnChange();
        }
    }

}
