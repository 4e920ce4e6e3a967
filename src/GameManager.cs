/*
 * Runs the level sequence through GlobalVariables. Start resets shared state, begin starts
 * sailing, and Update watches the counts. When everyone still alive is saved, the next level's
 * water and boat are shown and the camera glides there. The camera then raises startNewLevel2, and
 * the next Update hides the old level and increments level. Keys 1 and 2 jump straight into that
 * sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Boat[] boats;
    public Water[] waters;
    public Transform[] charGroups;

    public Cam cam;
    public Transform sailButton;

    public Animator startMenu;

    public GameObject setSail;

    public GameObject tutorial;

	void Start ()
    {
        GlobalVariables.levelProgress = 0;
        GlobalVariables.waterLeft = 0;
        GlobalVariables.gameBegan = false;
        GlobalVariables.canDrag = true;
        GlobalVariables.win = false;
        StartLevel();
        if(tutorial&&!GlobalVariables.firstTimePlay)
        {
            Destroy(tutorial);
        }
        InvokeRepeating("PlayWaveSound", 0, 3f);
    }

    private void PlayWaveSound()
    {
        SoundManager.Instance.PlayWaveSound();
    }

    void StartLevel()
    {
        GlobalVariables.peopleSaved = 0;
        // Levels 0, 1 and 2 start with 2, 4 and 7 people; any other level keeps the previous
        // count.
        if (GlobalVariables.level == 0)
        {
            GlobalVariables.peopleAlive = 2;
        }
        if (GlobalVariables.level == 1)
        {
            GlobalVariables.peopleAlive = 4;
        }
        if (GlobalVariables.level == 2)
        {
            GlobalVariables.peopleAlive = 7;
        }
    }

    public void RestartLevel()
    {
        // Saving the camera position lets Cam restore it after the reload instead of starting at
        // the boat.
        GlobalVariables.lastCameraPosition = Camera.main.transform.position;
        SceneManager.LoadScene("Main");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            GlobalVariables.level = 0;
            GlobalVariables.startNewLevel = true;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            waters[0].gameObject.SetActive(false);
            boats[0].gameObject.SetActive(false);
            GlobalVariables.level = 1;
            GlobalVariables.startNewLevel = true;
        }

        if (!CheckFail())
        {
            Debug.Log("level: " + GlobalVariables.level);
            // Skipped in the frame where startNewLevel2 is pending, so a level change is not begun
            // while the previous one is still being finished below.
            if (GlobalVariables.peopleSaved == GlobalVariables.peopleAlive && !GlobalVariables.startNewLevel2)
            {
                GlobalVariables.peopleSaved = 0;
                GlobalVariables.startNewLevel = true;
            }

            if (GlobalVariables.startNewLevel)
            {
                GlobalVariables.startNewLevel = false;
                GlobalVariables.controlsEnabled = false;
                // The incoming water and boat sit at index level + 1, while the character group to
                // show sits at index level.
                waters[GlobalVariables.level + 1].gameObject.SetActive(true);
                boats[GlobalVariables.level + 1].gameObject.SetActive(true);
                charGroups[GlobalVariables.level].gameObject.SetActive(true);
                // The glide starts only if the camera is following; when it finishes it sets
                // startNewLevel2, handled below.
                cam.SetTargetPosition(boats[GlobalVariables.level + 1].transform.position);
                cam.SetBoat(boats[GlobalVariables.level + 1].transform);
                Debug.Log("newlevel1");
                
            }
            if (GlobalVariables.startNewLevel2)
            {
                GlobalVariables.startNewLevel2 = false;
                waters[GlobalVariables.level].gameObject.SetActive(false);
                boats[GlobalVariables.level].gameObject.SetActive(false);
                // level is incremented only after the old water and boat are hidden, since both
                // are indexed by it.
                GlobalVariables.level++;
                GlobalVariables.canDrag = true;
                sailButton.gameObject.SetActive(true);
                Debug.Log("newlevel2");
                StartLevel();
                
            }
        }
    }

    bool CheckFail()
    {
        Debug.Log(GlobalVariables.peopleAlive);
        // Zero or fewer survivors counts as failure; Update then skips all level changes and
        // dragging stays enabled.
        if (GlobalVariables.peopleAlive <= 0)
        {
            GlobalVariables.canDrag = true;
            return true;
        }
        return false;
    }

    public void begin()
    {
        GlobalVariables.gameBegan = true;
        GlobalVariables.canDrag = false;
        startMenu.SetBool("CloseMenu", true);
        boats[GlobalVariables.level].UnFreezeX();
        if (tutorial && GlobalVariables.firstTimePlay)
        {
            Destroy(tutorial);
            GlobalVariables.firstTimePlay = false;
        }
    }

    public void Win()
    {
        if (!GlobalVariables.win)
        {
            GlobalVariables.win = true;
            SoundManager.Instance.ChangeMusic(1);
        }
    }
}
