/*
 * Shows one buyable upgrade track (hull, damage or rebuild) for a hangar and enables its buy
 * button only while GameData.current.spaceMoney covers the next price. UpdateStats loads the
 * current level of the chosen field into state, rechecks affordability and refreshes the text and
 * sprite. cost[state] is the next price, and state equal to cost.Length means fully upgraded.
 * Update polls money every frame but rechecks only when the amount differs from the last one
 * checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageItemUpgrade : MonoBehaviour {

    public enum Field { Hull, Damage, Rebuild }
    public Field field = Field.Damage;

    public int[] cost;
    public Sprite activeSprite;

    [Space(5f)]
    public Text progressText;
    public Text costText;
    public GameObject buttonObject;
    public Button button;

    private int state = 0;
    private Image image;
    private Sprite nonActiveSprite;    
    private int checkMoney = -1;

	void Awake()
    {
        image = GetComponent<Image>();
        // Keeps the starting sprite so UpdateItem can switch back from activeSprite.
        nonActiveSprite = image.sprite;
	}

     void Start()
     {
        DoCheck();
     }

    public void UpdateStats(int hangarID)
    {
        GetState(hangarID);
        DoCheck();
        UpdateItem();
    }

    private void UpdateItem()
    {
        progressText.text = state.ToString() + GetProgress();

        // With cost {100, 250, 500} and state 1, the texts read "1/3" and "250"; at state 3 the
        // active sprite shows and the button hides.
        image.sprite = (state == cost.Length) ? activeSprite : nonActiveSprite;
        buttonObject.SetActive(state != cost.Length);
        if(state < cost.Length)
        {
            costText.text = cost[state].ToString();
        }        
    }

    private void GetState(int hangarID)
    {
        if (field == Field.Damage)
        {
            state = GameData.current.GetDamageLevel(hangarID);
        }
        else if (field == Field.Hull)
        {
            state = GameData.current.GetHullLevel(hangarID);
        }
        else if (field == Field.Rebuild)
        {
            state = GameData.current.GetRebuildLevel(hangarID);
        }
    }

    void Update()
    {
        // checkMoney starts at -1, so the first frame always runs a check.
        if (checkMoney == GameData.current.spaceMoney) return;
        DoCheck();       
    }

    private void DoCheck()
    {
        if (buttonObject.activeSelf && state < cost.Length)
        {
            checkMoney = GameData.current.spaceMoney;
            // With state 1 and 200 money, a price of 250 disables the button, while exactly 250
            // enables it.
            if (cost[state] > checkMoney)
            {
                button.interactable = false;
            }
            else
            {
                button.interactable = true;
            }
        }
    }

    private string GetProgress()
    {
        return "/" + cost.Length.ToString();
    }

    public int GetCost()
    {
        // This is the next level's price, so it only has meaning while state is below cost.Length.
        return cost[state];
    }
}
