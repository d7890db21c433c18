/*
 * While not playing, lets the player drag new pieces out of an inventory slot. Starting a drag
 * takes one from the slot's count label and spawns the prefab. Each drag event then moves that
 * copy to the mouse.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryButton : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public GameObject prefab;
    private GameObject instantiated;
    private int numInventoryItems;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!PlayingManager.Playing)
        {
            // Empty or non-numeric text parses to 0. Trace: "2" becomes 1 and spawns a piece. "1"
            // becomes 0, spawns, hides the icon and blanks the label. A blank label becomes -1, so
            // nothing spawns and OnDrag ignores the drag.
            short.TryParse(gameObject.transform.GetChild(1).GetComponent<Text>().text, out short parsedCount);
            numInventoryItems = parsedCount;
            numInventoryItems--;
            if (numInventoryItems >= 0)
            {
                instantiated = Instantiate(prefab);
                gameObject.transform.GetChild(1).GetComponent<Text>().text = $"{numInventoryItems}";
            }
            if (numInventoryItems == 0)
            {
                gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
                gameObject.transform.GetChild(1).GetComponent<Text>().text = "";
            }
            if (numInventoryItems < 0)
            {
                instantiated = null;
            }
        }
    }

    public void handleClick()
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    public void OnDrag(PointerEventData eventData)
    {
        if(instantiated == null)
        {
            return;
        }

        var mousePosition = Input.mousePosition;
        instantiated.transform.position = Camera.main.ScreenToWorldPoint(mousePosition);
        // The converted point lies at the camera's depth, so resetting z to 0 keeps the piece on
        // the game plane.
        instantiated.transform.position = new Vector3(instantiated.transform.position.x, instantiated.transform.position.y, 0f);
    }
}
