/*
 * Copies a sprite renderer's sorting layer onto the trail renderer and sets its order, so the
 * trail sorts alongside sprites.
 */
using UnityEngine;

[RequireComponent (typeof(TrailRenderer))]
public class TrailRenderOrder : MonoBehaviour
{
	public SpriteRenderer layerRef;
	public int orderInLayer = 0;
	
	// Use this for initialization
	void Awake ()
    {
		TrailRenderer renderer = GetComponent<TrailRenderer>();
		
		if(layerRef != null)
		{
			renderer.sortingLayerName = layerRef.sortingLayerName;
			renderer.sortingLayerID = layerRef.sortingLayerID;
		}
		// The order is applied even without layerRef, which keeps the trail on its default layer.
		renderer.sortingOrder = orderInLayer;
	}
}
