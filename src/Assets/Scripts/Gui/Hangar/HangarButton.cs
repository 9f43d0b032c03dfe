/*
 * A hangar slot button that swaps its border and inside sprites for a craft type and shows or
 * blanks a number label.
 */
using UnityEngine;
using UnityEngine.UI;

public class HangarButton : MonoBehaviour
{
	[Header ("References")]
	public RectTransform imageTransform;
	public Image borderImage;
	public Image insideImage;
	public Text textNumber;
	
	[Header("Data")]
	public int hangarID;
	public Sprite[] borderSprites;
	public Sprite[] insideSprites;
	public Color hangarColor = Color.green;
	
	public void SetHangarImage (int craftType)
	{
		// Craft types are treated as 1-based: type 1 or anything lower maps to sprite index 0, and
		// type 3 maps to index 2.
		craftType--;
		
		if(craftType <= 0)
		{
			craftType = 0;
		}
		
		borderImage.sprite = borderSprites [craftType];
		insideImage.sprite = insideSprites [craftType];
		
		// Only index 0 uses a vertical pivot of 0.4; every other index is centered.
		imageTransform.pivot = new Vector2 (0.5f, craftType == 0 ? 0.4f : 0.5f);
	}
	
	public void SetNumber(int nr)
	{
		// -1 means no number and blanks the label.
		textNumber.text = nr == -1 ? string.Empty : nr.ToString ();
	}
}
