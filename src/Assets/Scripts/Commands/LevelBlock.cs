/*
 * Drives one node on a level-select map: it shows a zero-padded level number, the stars earned,
 * and a connecting line stretched and rotated to reach the next node. While playing, it reads the
 * saved star count for its level, hides itself if the level lies beyond the first unfinished one,
 * and for that first unfinished level centres the main camera on itself and asks
 * LevelSelectCommands.current to select it. Taps arrive as OnTouchDown messages, and
 * UpdatePreviousLine redraws lines back along the previous chain.
 */
using UnityEngine;

public class LevelBlock : MonoBehaviour {

    public int thisLevel;

    [Space(5f)]
    public GameObject[] stars;
    public TextMesh levelText;
    public GameObject line;

    [Space(10f)]
    public GameObject previous;
    public GameObject next;

    private TextMesh textMesh;
    private SpriteRenderer image;
    private Sprite deselectedSprite;

	// Use this for initialization
	void Start () {
        UpdateText();
        UpdateLine();
        // The text and line layout run in every case, but the PlayerPrefs and GameData steps run
        // only while the application is playing.
        if(Application.isPlaying)
        {
            RunStart();
        }
	}

    private void RunStart()
    {
       // Reads the star count saved under "LevelComplete" plus the level number, for example
       // LevelComplete3; GetInt returns 0 for a missing key, which means no stars and no line.
       int s = PlayerPrefs.GetInt("LevelComplete" + thisLevel.ToString());
        UpdateStars(s);
        DrawLine(s);
        CheckSelect();
    }

    private void CheckSelect()
    {
        if (GameData.current.heighestSuccesLevel + 1 == thisLevel)
        {
            Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z);
            SelectMe();
        }
    }

    private void DrawLine(int stars)
    {
        line.SetActive((stars != 0) ? true : false);
        // Only levels up to heighestSuccesLevel + 1 stay active: with heighestSuccesLevel 4, block
        // 5 shows and block 6 hides itself.
        gameObject.SetActive((GameData.current.heighestSuccesLevel + 1 < thisLevel) ? false : true);
    }

    private void OnTouchDown()
    {
        // Locked levels ignore taps, using the same limit that DrawLine uses to hide blocks.
        if(thisLevel<=GameData.current.heighestSuccesLevel+1)
        {
            SelectMe();
        }
    }

    private void SelectMe()
    {
        LevelSelectCommands.current.Select(this);
    }
	
    void UpdateStars(int s)
    {
        foreach(GameObject star in stars)
        {
            star.SetActive(false);
        }
        for (int i = 0; i < s; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void UpdateText()
    {
        SpriteRenderer s = gameObject.GetComponent<SpriteRenderer>();
        // Draws the number ten sorting steps above the block's own sprite, in the same sorting
        // layer.
        levelText.GetComponent<Renderer>().sortingOrder = s.sortingOrder + 10;
        levelText.GetComponent<Renderer>().sortingLayerName = s.sortingLayerName;

        if (thisLevel < 10)
        {
            levelText.text = "0" + thisLevel.ToString();
        }
        else
        {
            levelText.text = thisLevel.ToString();
        }
    }

    public void UpdateLine()
    {
        // Resetting first means the width read below is the unscaled width, and a block with no
        // next keeps a plain, unrotated line.
        line.transform.localScale = Vector3.one;
        line.transform.rotation = Quaternion.AngleAxis(0f, Vector3.forward);

        if (next != null)
        {
            float w = line.GetComponent<SpriteRenderer>().bounds.size.x;
            float dist = Vector3.Distance(transform.position, next.transform.position);

            Vector3 s = transform.localScale;
            s.x = dist / w;

            line.transform.localScale = s;

            Vector3 dir = next.transform.position - transform.position;
            float a = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            line.transform.rotation = Quaternion.AngleAxis(a, Vector3.forward);
        }
    }

    public void UpdatePreviousLine()
    {
        UpdateLine();
        if (previous != null)
        {
            // Recurses back to the first block, redrawing each line so that a moved block's
            // incoming line follows it.
            previous.GetComponent<LevelBlock>().UpdatePreviousLine();
        }
    }
}
