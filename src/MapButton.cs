/*
 * Stores an inspector-set MinLevel and MaxLevel pair on a map button object.
 */
using UnityEngine;

public class MapButton : MonoBehaviour
{
    [SerializeField] public int MinLevel;
    [SerializeField] public int MaxLevel;
}
