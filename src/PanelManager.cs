/*
 * Shows one panel of m_Panels at a time, chosen by the GameObject name on top of a stack of panel
 * names. Callers push a name and then call OnChange to switch screens.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelManager : Singleton<PanelManager>
{

    public GameObject[] m_Panels;
    public Stack<string> m_PanelStack;
    public string m_DefaultTopPanel;


    // Use this for initialization
    protected void Start()
    {

    }

    void OnEnable()
    {
        m_PanelStack = new Stack<string>();
        // A blank default leaves the stack empty and skips OnChange. Any later OnChange needs a
        // name pushed first, because Peek throws on an empty stack.
        if (m_DefaultTopPanel != string.Empty)
        {
            m_PanelStack.Push(m_DefaultTopPanel);
            OnChange();
        }
    }


    public void OnChange()
    {

        foreach (GameObject go in m_Panels)
        {

            // Every panel is hidden first, so at most one stays active.
            go.SetActive(false);
        }

        if (m_PanelStack.Peek() != null)
        {

            int index = FindPanel(m_PanelStack.Peek());

            if (index != -1)
            {

                m_Panels[index].SetActive(true);

            }
            else
            {
                Debug.LogError("Unable to Find the Panel" + m_PanelStack.Peek());
            }

        }
    }

    private int FindPanel(string searchname)
    {

        int index = 0;

        foreach (GameObject go in m_Panels)
        {
            if (go.name == searchname)
            {
                // Returns the first panel whose name matches exactly, or -1 when none does.
                return index;
            }
            index = index + 1;
        }
        return -1;
    }

    public void OnPause()
    {
        GameGlobalVar.gameState = GAME_STATES.PAUSE;
        // Pushes instead of replacing, so the previous panel name stays below PausePanel.
        m_PanelStack.Push("PausePanel");
        OnChange();
    }

    void OnDestroy()
    {
        m_PanelStack.Clear();
        m_PanelStack = null;
    }
}
