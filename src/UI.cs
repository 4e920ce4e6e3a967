/*
 * SetSail plays the close animation and hides this object later; LoadScene loads a scene by name.
 */
using UnityEngine;
using System.Collections;
public class UI : MonoBehaviour {

	void Start () {
	}

	void Update () {

	}

    public void SetSail()
    {
        GetComponent<Animator>().SetBool("CloseMenu", true);
        StartCoroutine("setEnable");
    }

    IEnumerator setEnable()
    {
        // The wait gives the close animation time to play before deactivation.
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
    public void LoadScene(string levelName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);
    }
}
