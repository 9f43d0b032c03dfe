/*
 * Passes one hangar ID to UpdateStats on every upgrade item, in array order.
 */
using UnityEngine;

public class PageUpgrades : MonoBehaviour {

    public PageItemUpgrade[] items;

    public void UpdateItems(int ID)
    {
        for(int i = 0; i<items.Length; i++)
        {
            items[i].UpdateStats(ID);
        }
    }
}
