/*
 * Moves a 2D boat each frame: after the game begins it holds a fixed horizontal velocity and turns
 * by torque from the horizontal axis, and while frozen its x is pinned to a stored value. FreezeX
 * and UnFreezeX toggle that pin from outside.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
    Rigidbody2D rb;
    float xPosition;
    public float rotateSpeed = -90f;
    public float horizontalSpeed = 2;
    bool ifFreeze = true;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        xPosition = transform.position.x;
    }
    void Update()
    {
        if (GlobalVariables.gameBegan)
        {
            Vector2 vel = rb.velocity;
            vel.x = horizontalSpeed;
            rb.velocity = vel;
            if (Input.GetAxis("Horizontal") != 0)
            {
                // Angular velocity is zeroed first so spin left over from earlier frames does not
                // build up under the new torque.
                rb.angularVelocity = 0f;
                rb.AddTorque(Input.GetAxis("Horizontal") * rotateSpeed);
            }
        }
        GlobalVariables.levelProgress = transform.position.x + GlobalVariables.waterLeft;
        if (ifFreeze)
        {
            transform.position = new Vector3(xPosition, transform.position.y, transform.position.z);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("LevelEnd"))
        {
            GlobalVariables.currentLevelState = 2;
        }
    }

    public void FreezeX()
    {
        xPosition = transform.position.x;
        ifFreeze = true;
    }

    public void UnFreezeX()
    {
        ifFreeze = false;
    }
}
