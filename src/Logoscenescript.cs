/*
 * Marks the logo scene as played in PlayerPrefsX, then loads the GamePlay scene six seconds later.
 */
using UnityEngine;

public class Logoscenescript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerPrefsX.SetBool("LogoScenePlayed", true);
        Invoke("OpenMainScene",6);
	}
    void OpenMainScene()
    {
        Application.LoadLevel("GamePlay");
    }
}
