/*
 * Activates the assigned loader object as soon as this component awakes.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {

    public GameObject loaderObject;

    void Awake()
    {
        loaderObject.SetActive(true);
    }
}
