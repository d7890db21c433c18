/*
 * While not playing, lets the player drag a piece with the mouse: a press on its collider makes it
 * follow the cursor and a release stops it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveObjectWithMouse : MonoBehaviour
{
    public bool isDragging;

    public void OnMouseDown()
    {
        isDragging = true;

    }

    public void OnMouseUp()
    {
        isDragging = false;
    }

    void Update()
    {
        
        Vector2 newPos;
        if (isDragging == true && ! PlayingManager.Playing)
        {
            newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = newPos;
        }
    }


}
