/*
 * Intro panel; OnNext pushes the Map panel onto the PanelManager stack and refreshes it.
 */
using UnityEngine;

public class Intro : MonoBehaviour, IPanel
{

	// Use this for initialization
	void Start () {
		
	}

    public void OnBack() { 

    }

    public void OnNext()
    {
        Singleton<PanelManager>.Instance.m_PanelStack.Push("Map");
        Singleton<PanelManager>.Instance.OnChange();

    }
}
