using UnityEngine;

public class RotateImage : MonoBehaviour
{
	public float speed = 30.0f;
	private RectTransform t;
	
	// Use this for initialization
	void Awake ()
	{
		t = transform as RectTransform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		t.Rotate (Vector3.forward, -Time.deltaTime * speed);
	}
}
