using UnityEngine;

public class BallGravity : MonoBehaviour
{
    private Rigidbody2D rb;

    private void OnEnable()
    {
        Debug.Log("OnEnable called"); 
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scale is 0 in edit mode and 1 while playing. The direction comes from the global
        // Physics2D.gravity.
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
