/*
 * Steps through the tutorial screens one at a time, starting from the first with every other
 * screen hidden. Advancing past the last screen marks the tutorial complete in PlayerPrefs and
 * loads the game scene.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public GameObject[] screens;
    private int count = 0;

	// Use this for initialization
	void Start () {
        CloseAllScreens();
        screens[count].SetActive(true);
	}

    public void Next()
    {
        screens[count].SetActive(false);
        count++;
        // count equals Length only after the last screen, so the index used below always stays in
        // range.
        if (count==screens.Length)
        {
            PlayerPrefs.SetInt("TutorialComplete", 1);
            Loader.LoadScene("Game");
        }
        else
        {
            screens[count].SetActive(true);
        }
    }

    void CloseAllScreens()
    {
        for (int i = 0; i < screens.Length; i++)
        {
            if(screens[i].activeSelf)
            {
                screens[i].SetActive(false);
            }
        }
    }
}
