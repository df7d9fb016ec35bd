/*
 * Copies the inspector flag into Globals.isProductionBuild when the object wakes.
 */
using UnityEngine;

public class ProductionSettings : MonoBehaviour 
{
	public bool isProductionBuild;
	
	void Awake()
	{
		Globals.isProductionBuild = isProductionBuild;
	}
}
