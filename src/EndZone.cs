/*
 * Keeps peopleSaved equal to the number of Player colliders inside this trigger by counting
 * entries and exits.
 */
using UnityEngine;

public class EndZone : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D info)
    {
        if (info.tag =="Player")
        {
            GlobalVariables.peopleSaved++;
        }
    }

    void OnTriggerExit2D(Collider2D info)
    {
        if (info.tag == "Player")
        {
            GlobalVariables.peopleSaved--;
        }
    }
}
