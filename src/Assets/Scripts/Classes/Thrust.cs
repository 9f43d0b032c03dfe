/*
 * Sets up an engine trail. Quality 1 keeps the trail and sorts it like layerRef, while any other
 * quality removes both the trail and this component. Each enable clears stale trail points.
 */
using System.Collections;
using UnityEngine;

public class Thrust : MonoBehaviour 
{
	public SpriteRenderer layerRef;
	public float time = 0.5f;
	public bool useTrailRenderer = true;
	public int orderInLayer = 19;
	
	private TrailRenderer tr;
	private TrailRenderer trail
	{
		get
		{
			if (tr == null)
				tr = gameObject.GetComponent<TrailRenderer> ();
			return tr;
		}
	}

	private void Awake()
	{
		useTrailRenderer = GameData.current.GetQuality() == 1;
		if(useTrailRenderer)
		{
			if(layerRef != null)
			{
				trail.sortingLayerName = layerRef.sortingLayerName;
				trail.sortingLayerID = layerRef.sortingLayerID;
			}
			trail.sortingOrder = orderInLayer;
		}
		else
		{
			Destroy(trail);
			Destroy(this);
		}
	}
	
	private void OnEnable()
	{
		if(useTrailRenderer)
		{
			StartCoroutine("ResetTrail");
		}
	}

	IEnumerator ResetTrail ()
	{
		// Setting the time to zero for one frame drops leftover points, then the configured length
		// comes back.
		trail.time = 0.0f;
		yield return 0;
		trail.time = time;
	}
}
