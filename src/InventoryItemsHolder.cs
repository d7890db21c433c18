using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory finds this holder by the exact object name InventoryItemsHolder.
/// </summary>
public class InventoryItemsHolder : MonoBehaviour
{
    public List<InventoryItemScriptableObject> inventoryItems;
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
