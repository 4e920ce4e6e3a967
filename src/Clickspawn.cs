/*
 * Spawns a brick at the mouse on each left click, with random width, mass set from its scaled
 * area, and a lifetime of 3.4 seconds.
 */
using UnityEngine;

public class Clickspawn : MonoBehaviour
{
    public GameObject Brick;
	
	      void Update ()
          {
		if (Input.GetMouseButtonDown(0))
		      {
                // A z of 10 places the brick 10 units in front of the camera.
                GameObject newBrick = Instantiate(Brick, Camera.main.ScreenToWorldPoint(Input.mousePosition+new Vector3(0f,0f, 10f)), Brick.transform.rotation);
                newBrick.transform.Rotate(0f, 0f, Random.Range(0, 0));
                newBrick.transform.localScale = new Vector3(Random.Range(1f,2f), 0.6f, 1f)*0.4f;
                newBrick.GetComponent<Rigidbody2D>().mass  =     (newBrick.transform.localScale.x * newBrick.transform.localScale.y)*5f;
                Destroy(newBrick, 3.4f);
              }
	      }
}
