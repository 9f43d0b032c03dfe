/*
 * On start, loads the Main scene through Application.LoadLevel.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    void Start()
    {
        LoadScene("Main");
    }

    public static void LoadScene(string scene)
    {
        Application.LoadLevel(scene);
    }
}
