/*
 * Trigger that counts Player colliders entering it into peopleAlive, restarting the count at 1 on
 * the first entry, and destroys itself when anything leaves it.
 */
using UnityEngine;

public class Counter : MonoBehaviour
{
    bool firstCounted = false;
    void Start()
    {
    }

    void Update()
    {
        if (GlobalVariables.gameBegan && !GlobalVariables.canDrag)
        {
            // The collider turns on only once the game has begun and dragging is off.
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (!firstCounted)
            {
                firstCounted = true;
                GlobalVariables.peopleAlive = 1;
            }
            else
            {
                GlobalVariables.peopleAlive++;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Destroy(gameObject);
    }
}
