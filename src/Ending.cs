/*
 * When a Boat-tagged collider enters, stops play, re-enables dragging, freezes the current level's
 * boat, and on level 2 declares the win.
 */
using UnityEngine;

public class Ending : MonoBehaviour
{
    public GameManager gameManager;
    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.transform.tag == "Boat")
        {
            GlobalVariables.gameBegan = false;
            GlobalVariables.canDrag = true;
            gameManager.boats[GlobalVariables.level].FreezeX();
            if (GlobalVariables.level == 2)
            {
                gameManager.Win();
            }
        }
    }
}
