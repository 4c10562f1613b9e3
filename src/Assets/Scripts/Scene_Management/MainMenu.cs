/*
 * Holds a shared ten-slot flag array of which missions are unlocked.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public static bool[] missionsUnlocked = new bool[10];
}
