/*
 * Drifts the object right at speed units per second once the game has begun.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float speed=0.5f;
    void Start()
    {
    }
    void Update()
    {
        if (GlobalVariables.gameBegan)
        {
            transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
        }
    }
}
