/*
 * Static fields shared by all scripts as game state; being static they outlive scene reloads, so
 * GameManager.Start resets several of them on each load.
 */
using UnityEngine;

public static class GlobalVariables
{
    public static int level = 0;
    public static float levelProgress = 0;
    public static int levelLength = 20;
    public static float waterLeft = -10;
    public static int peopleAlive = 1;
    public static int peopleSaved = 0; 
    public static int currentLevelState = 0;
    public static float yCoordOfDeath = -1f;
    public static bool controlsEnabled = true;
    public static bool gameBegan = false;
    public static bool canDrag = true;
    public static bool startNewLevel = false;
    public static bool startNewLevel2 = false;
    /// <summary>
    /// Vector3.zero here means no saved camera position.
    /// </summary>
    public static Vector3 lastCameraPosition = Vector3.zero;
    public static bool win = false;
    public static bool firstTimePlay = true;
}
