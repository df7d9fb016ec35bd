/*
 * Opens the game's store page through a market URL.
 */
using UnityEngine;

public class RateMe : MonoBehaviour {
    
    public RateMe()
    {
    }

    public void RateGame()
    {
        Application.OpenURL("market://details?id=com.privalor.dino");
    }



}
