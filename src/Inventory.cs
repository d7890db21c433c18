/*
 * Builds the inventory bar by taking the item list from the InventoryItemsHolder object and
 * counting duplicates. It then creates one slot for each distinct item, showing the item's sprite
 * and count and holding the prefab that the slot's button spawns.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Inventory : MonoBehaviour
{
    private List<InventoryItemScriptableObject> inventoryItems;
    private Dictionary<InventoryItemScriptableObject,int> inventoryItemsDictionary;

    public GameObject slotPrefab;

    private void OnEnable()
    {
        // OnEnable runs before Start, so the list is ready when Start counts it. The holder object
        // must be named exactly InventoryItemsHolder.
        InventoryItemsHolder inventoryItemsHolder = GameObject.Find("InventoryItemsHolder").GetComponent<InventoryItemsHolder>();
        inventoryItems = inventoryItemsHolder.inventoryItems;

    }

    void Start()
    {
        inventoryItemsDictionary = new Dictionary<InventoryItemScriptableObject, int>();
 
        foreach(InventoryItemScriptableObject item in inventoryItems)
        {
            if (!inventoryItemsDictionary.ContainsKey(item))
            {
                inventoryItemsDictionary[item] = 0;
            }

            // Counting example: a list of A, A, B gives A→2 and B→1, so two slots are created with
            // the labels "2" and "1".
            inventoryItemsDictionary[item]++;
        }

        foreach(KeyValuePair<InventoryItemScriptableObject,int> pair in inventoryItemsDictionary)
        {
            GameObject slot = Instantiate(slotPrefab, transform);
            slot.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = pair.Key.sprite;
            slot.transform.GetChild(0).GetComponent<InventoryButton>().prefab = pair.Key.prefab;
            slot.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = $"{pair.Value}";
        }
    }
}
