/*
 * Spawns Character at a stored point on each press of 1, then picks a new point.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour
{
    public GameObject Character;
    private Vector3 SpawnerLocation;

     void Start () 
        {
        // The integer Range excludes its upper bound, giving a whole x from -4 to 3.
        SpawnerLocation = new Vector3(Random.Range(-4, 4), 2f, 0f);
        }
	
	     void Update ()
        {
        if (Input.GetKeyDown("1"))
		      {
                Instantiate(Character, SpawnerLocation, Quaternion.identity);
                SpawnerLocation = new Vector3(Random.Range(-4, 4), 2f, 0f);
            }
	      }
}
