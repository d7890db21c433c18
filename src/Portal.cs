using UnityEngine;

public class Portal : MonoBehaviour
{
    public GameObject Ball;
    public GameObject PortalOut;
    void Teleport()
    {
        // The ball lands 1 unit below the exit portal's centre, at the exit's x position.
        Ball.transform.position = new Vector2(PortalOut.transform.position.x, PortalOut.transform.position.y - 1);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Der einfachheit halber heißt die Kugel mit der du hier herumspielst Ball.
        if (collision.gameObject.tag == "Ball")
        {
            // Only objects tagged Ball are teleported.
            FindObjectOfType<AudioManager>().Play("HatPortal");

            Debug.Log("Portal In hit by Ball");
            Teleport();
        }
    }
}
