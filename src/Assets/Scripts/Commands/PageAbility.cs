/*
 * Enables its buy button only while GameData's spaceMoney covers the cost. DoBought swaps in the
 * active sprite and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageAbility : MonoBehaviour {

    public int cost = 100;
    /// <summary>
    /// Holds the last money value seen, so Update re-runs the check only when spaceMoney changes.
    /// </summary>
    private int checkMoney = -1;
    public Text costText;
    public Button buyButton;

    public Sprite activeSprite;
    private Image image;

    void Start()
    {
        DoCheck();
        costText.text = cost.ToString();
    }

    void Update()
    {
        if (checkMoney == GameData.current.spaceMoney) return;
        DoCheck();
    }

    private void DoCheck()
    {
        checkMoney = GameData.current.spaceMoney;
        // When money equals the cost, buying is still allowed.
        if (cost > checkMoney)
        {
            buyButton.interactable = false;
        }
        else
        {
            buyButton.interactable = true;
        }
    }

    public void DoBought()
    {
        image = GetComponent<Image>();
        image.sprite = activeSprite;
        buyButton.gameObject.SetActive(false);
    }

}
