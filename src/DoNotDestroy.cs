/*
 * Keeps its object alive across scene loads, and saves a numbered screenshot each time Z is
 * pressed.
 */
using UnityEngine;

public class DoNotDestroy : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	private static int counter = 0;
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			Application.CaptureScreenshot("Screen"+counter+".png");
			counter++;
		}
	}
}
