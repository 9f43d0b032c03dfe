/*
 * Groups the three ship cards. UpdateItems refreshes each card for one hangar ID, and Select marks
 * one card docked while deselecting the other two.
 */
using UnityEngine;

public class PageShips : MonoBehaviour {

    public PageItemShip figher;
    public PageItemShip bomber;
    public PageItemShip defender;

    public void UpdateItems(int ID)
    {
        figher.UpdateStats(ID);
        bomber.UpdateStats(ID);
        defender.UpdateStats(ID);
    }

    public void Select(int shipID)
    {
        Debug.Log("here");
        // A shipID other than 1, 2 or 3 leaves every card unchanged.
        if (shipID == 1)
        {
            figher.Select();
            bomber.DeSelect();
            defender.DeSelect();
        }
        else if (shipID == 2)
        {
            figher.DeSelect();
            bomber.Select();
            defender.DeSelect();
        }
        else if (shipID == 3)
        {
            figher.DeSelect();
            bomber.DeSelect();
            defender.Select();
        }
    }
}
