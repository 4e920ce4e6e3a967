/*
 * Eases the camera toward the current boat with a frame-rate-scaled Lerp, or along x toward the
 * goal after a win. Two coroutines take over from that follow by clearing isFollowing.
 * MoveToPosition glides to a new boat and then sets the shared flag that lets GameManager finish
 * the level change. ShakeCamCoroutine jitters the camera around its start point. SetBoat swaps the
 * followed target, and at scene start the camera restores a position saved before a reload.
 */
using UnityEngine;
using System.Collections;

public class Cam : MonoBehaviour
{
    public bool drunk = false;
    public Transform boat;
    public float height;
    public float followSpeed;
    Transform goalPosition;
    public Transform goal;
    bool isFollowing = true;
    void Start()
    {
        transform.position = new Vector3(boat.position.x, transform.position.y, -10);
        // A zero vector counts as no saved position, so the start at the boat's x is kept.
        if (GlobalVariables.lastCameraPosition != Vector3.zero)
        {
            transform.position = GlobalVariables.lastCameraPosition;
        }
    }

    public void SetFollowing(bool shouldFollow)
    {
        isFollowing = shouldFollow;
    }

    public void SetBoat(Transform newBoat)
    {
        boat = newBoat;
    }

    void Update()
    {
        if (!GlobalVariables.win)
        {

            if (GlobalVariables.gameBegan)
            {
                // Level 2 skips the height offset and uses the lerp below instead.
                if (isFollowing && GlobalVariables.level != 2)
                    transform.position = Vector3.Lerp(transform.position, new Vector3(boat.position.x, boat.position.y + height, -10),
                    Time.deltaTime * followSpeed);
                else if (isFollowing)
                    transform.position = Vector3.Lerp(transform.position, new Vector3(boat.position.x, boat.position.y, -10),
                      Time.deltaTime * followSpeed);
            }
            else
            {
                // Before the game starts only x follows the boat, so the camera's height stays
                // put.
                transform.position = Vector3.Lerp(transform.position, new Vector3(boat.position.x, transform.position.y, -10),
                   Time.deltaTime * followSpeed);
            }


        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(goal.position.x, transform.position.y, -10),
                  Time.deltaTime);
        }
    }

    public void SetTargetPosition(Vector3 position)
    {
        if (isFollowing)
        {
            // dir only records which side the target lies on: target x 12 from camera x 5 gives
            // 10, while an equal x gives -10.
            int dir = 0;
            if (position.x > transform.position.x)
            {
                dir = 10;
            }
            else
            {
                dir = -10;
            }
            StartCoroutine(MoveToPosition(position,dir));
        }
    }

    IEnumerator MoveToPosition(Vector3 position, int direction)
    {
        isFollowing = false;
        // Ends once x comes within 0.01 of the target, or passes it, from the side given by direction;
        // the Lerp alone only ever comes nearer.
        while (direction < 0 && transform.position.x > position.x + 0.01f || direction > 0 && transform.position.x < position.x - 0.01f)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(position.x, transform.position.y, transform.position.z), Time.deltaTime);
            // Waiting one frame's worth of seconds paces the Lerp steps at about one per frame.
            yield return new WaitForSeconds(Time.deltaTime);
        }
        isFollowing = true;
        Debug.Log("ienum cam" + position+"   "+transform.position);
        GlobalVariables.startNewLevel2 = true;
    }

    public void ShakeCam (float time,float frequence,float distance)
    {
        StartCoroutine(ShakeCamCoroutine(time, frequence, distance));
    }

    IEnumerator ShakeCamCoroutine(float time, float frequence, float distance)
    {
        isFollowing = false;
        Vector3 startPosition= Camera.main.transform.position;
        float t = 0;
        while (time > t)
        {
            Vector3 pos = new Vector3(Random.value * distance*2 - distance, Random.value * distance*2 - distance, 0)+startPosition;
            Camera.main.transform.position = pos;
            // Each step lasts 1/frequence seconds, so a time of 1 with frequence 10 gives about
            // ten random offsets of up to distance on each axis.
            t+= 1 / frequence;
            yield return new WaitForSeconds(1 / frequence);
        }
        Camera.main.transform.position = startPosition;
        isFollowing = true;
    }
}
