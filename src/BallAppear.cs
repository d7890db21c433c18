/*
 * Sets the ball's gravity scale every frame: 0 while the level is being arranged and 1 once
 * PlayingManager.Playing starts a run.
 */
using UnityEngine;

public class BallAppear : MonoBehaviour
{
    private Rigidbody2D rb;

    private void OnEnable()
    {
        Debug.Log("OnEnable called"); 
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayingManager.Playing == false)
        {
            rb.gravityScale = 0;
        }
        else
        {
            rb.gravityScale = 1;
        }
    }
}
