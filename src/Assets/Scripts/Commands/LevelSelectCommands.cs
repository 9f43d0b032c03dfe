/*
 * Runs the level-select scene and exposes itself through the static current reference so level
 * blocks can call Select. Selecting a block swaps the sprites, records its level number in
 * GameData and updates the label. StartGame reads that level back and either shows the finish
 * object or loads the game scene. On start the camera is centred on the preselected block, if
 * there is one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectCommands : MonoBehaviour {

    public Sprite selectedSprite;
    public Sprite deselectedSprite;

    public LevelBlock currentBlock;
    public Text levelText;
    public Transform cameraT;

    public static LevelSelectCommands current;
    public GameObject finishGameObject;
    public string packageName = "com.example.taptapchicken";

    void Awake()
    {
        // This is assigned in Awake so the reference exists before any Start in the scene runs.
        current = this;
        finishGameObject.SetActive(false);
    }

	// Use this for initialization
	void Start () {
        if (currentBlock != null)
        {
            Vector3 pos = currentBlock.transform.position;
            // The camera keeps its own depth, so only x and y follow the block.
            pos.z = cameraT.position.z;
            cameraT.position = pos;
        }
        GoogleAds.ShowInterstitial();
	}

    public void StartGame()
    {
        // When the stored level is 31, the finish object is shown instead of loading the game
        // scene.
        if(GameData.current.currentLevel==31)
        {
            finishGameObject.SetActive(true);
        }
        else
        {
            Loader.LoadScene("Game");
        }
    }

    public void GoHome()
    {
        Loader.LoadScene("Main");
    }

    public void Select(LevelBlock block)
    {
        // On the first selection there is no previous block, so nothing is reset and no click is
        // played.
        if(currentBlock!=null)
        {
            currentBlock.gameObject.GetComponent<SpriteRenderer>().sprite = deselectedSprite;
            SoundManager.instance.PlayFx("click", 0.35f);
        }        
        block.gameObject.GetComponent<SpriteRenderer>().sprite = selectedSprite;
        currentBlock = block;
        GameData.current.currentLevel = currentBlock.thisLevel;
        levelText.text = "Level " + currentBlock.thisLevel.ToString();
    }

    public void RateGamePress()
    {
        Application.OpenURL("market://details?id=" + packageName);
    }
}
