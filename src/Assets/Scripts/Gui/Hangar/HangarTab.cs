/*
 * One tab of a pair. Selecting it first deselects otherTab, then shows its own selected sprite and
 * content object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HangarTab : MonoBehaviour
{
	/// <summary>
	/// ChangeTab calls this without a null check, so it must be assigned.
	/// </summary>
	public HangarTab otherTab;
	public Sprite normalSprite;
	public Sprite selectedSprite;
	public GameObject tabObject;
	
	private Image image;
	
	void Awake ()
	{
		image = GetComponent <Image>();
	}
	
	public void ChangeTab ()
	{
		otherTab.CancelTab ();
		
		image.sprite = selectedSprite;
		tabObject.SetActive (true);
	}
	
	
	public void CancelTab ()
	{
		image.sprite = normalSprite;
		tabObject.SetActive (false);
	}
}
