/*
 * While not playing, turns a handle's parent to face the mouse. A press on the handle itself
 * starts the drag, and any mouse release ends it.
 */
using UnityEngine;

public class RotationWithHandle : MonoBehaviour
{
    private bool isDragged;

    void Update()
    {
        if (PlayingManager.Playing)
        {
            return;
        }

        RaycastHit2D hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);

        if (hit && hit.transform.gameObject == gameObject)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isDragged = true;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragged = false;
        }
 
        if (isDragged)
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 targetPos = transform.parent.position; 
            
            Vector2 direction = mousePos - targetPos;

            // Setting parent.up points the parent's local Y axis from its pivot toward the cursor;
            // for example, a cursor straight to the right turns it 90° clockwise.
            transform.parent.up = direction;
        }
    }
}
