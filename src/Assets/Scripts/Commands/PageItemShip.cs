/*
 * Shows one ship type's hangar card. shipID picks which GameData count is read and which cap
 * suffix is printed. UpdateStats rebuilds the card for a hangar ID: it resets the card to
 * deselected, marks it docked when the hangar state equals shipID, and uses the owned count to
 * choose between the unlock button and the plus-one button. Select and DeSelect change only the
 * sprite and the activate button's label and interactivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageItemShip : MonoBehaviour {

    public int shipID;
    [Space(10f)]
    public int maxAmountShips;

    public Text amountText;

    [Space(5f)]
    public GameObject activeButton;
    public Text activeButtonText;

    [Space(5f)]
    public GameObject unlockButton;
    public GameObject plusOneButton;

    [Space(5f)]
    public Sprite selectedSprite;
    private Image image;
    private Sprite deselectedSprite;

    private Button activeBut;


    void Awake()
    {
        activeBut = activeButton.GetComponent<Button>();
        image = GetComponent<Image>();
        // Keeps the sprite set in the inspector so DeSelect can restore it.
        deselectedSprite = image.sprite;
    }

    public void UpdateStats(int ID)
    {
        DeSelect();
        activeButton.SetActive(true);

        // A hangar state of 0 hides the activate button. Any other state that differs from shipID
        // leaves the button shown and deselected.
        if (GameData.current.GetHangarState(ID) == shipID)
        {
            Select();
        }
        else if (GameData.current.GetHangarState(ID) == 0)
        {
            activeButton.SetActive(false);
        }

        // With zero owned, only the unlock button shows. Otherwise plus-one is hidden when total
        // equals maxAmountShips, for example 3 owned with a maximum of 3.
        int total = GetTotalShips(ID);
        if (total == 0)
        {
            activeButton.SetActive(false);
            plusOneButton.SetActive(false);
            unlockButton.SetActive(true);
        }
        else
        {
            plusOneButton.SetActive(total != maxAmountShips);
            unlockButton.SetActive(false);
        }

        amountText.text = total.ToString() + GetTotalEnd();
    }

    public void Select()
    {
        image.sprite = selectedSprite;
        activeBut.interactable = false;
        activeButtonText.text = "DOCKED";
    }

    public void DeSelect()
    {
        activeBut.interactable = true;
        activeButtonText.text = "ACTIVATE";
        image.sprite = deselectedSprite;
    }

    /// <summary>
    /// A shipID outside 1 to 3 gives a total of 0 and, in GetTotalEnd, an empty suffix.
    /// </summary>
    private int GetTotalShips(int ID)
    {
        int total = 0;
        if (shipID == 1)
        {
            total = GameData.current.GetFigherAmount(ID);
        }
        else if (shipID == 2)
        {
            total = GameData.current.GetBomberAmount(ID);
        }
        else if (shipID == 3)
        {
            total = GameData.current.GetDefenderAmount(ID);
        }
        return total;
    }

    private string GetTotalEnd()
    {
        string s = string.Empty;
        if (shipID == 1)
        {
            s = "/5";
        }
        else if (shipID == 2)
        {
            s = "/4";
        }
        else if (shipID == 3)
        {
            s = "/3";
        }
        return s;
    }
}
