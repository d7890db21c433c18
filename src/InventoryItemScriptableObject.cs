/*
 * Asset for one inventory item, holding its slot sprite and the prefab it spawns.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Item", menuName = "Inventory Item")]
public class InventoryItemScriptableObject : ScriptableObject
{
    public new string name;
    public Sprite sprite;
    public GameObject prefab;

}
