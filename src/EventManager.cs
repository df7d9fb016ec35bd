/*
 * Static event hub. OnEventPlayAgain raises EventPlayAgain only when a handler is attached,
 * because invoking a null event would throw.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EventManager  
{
	public static event DelegateMethod<bool> StartOrStopInputManager;
	public static event DelegateMethod EventPlayAgain;
	public static event DelegateMethod<Dictionary<int, int>> EventOutputManagersAnimList;
	
	public static void OnEventPlayAgain()
	{
		if(EventPlayAgain != null)
		{
			EventPlayAgain();
		}
	}
}
