/*
 * Handles the ball's contacts. Trigger contacts collect coins and crystals, detect falling out or
 * hitting a killer, and detect reaching the goal. Each event sets a static flag that
 * PlayingManager reads and clears in its Update. Solid contacts only play sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    // Kollision Spieler mit Coin
    private int numberOfStars;
    /// <summary>
    /// These flags are static so PlayingManager can read them without a reference;
    /// PlayerController.levelWon is a different field from PlayingManager.levelWon.
    /// </summary>
    public static bool ballDestroyed;
    public static bool coinCollected;

    public static bool levelWon;

    GameObject otherObject;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Coin"))
        {
            other.gameObject.SetActive(false);
            coinCollected = true;
            // A Coin-tagged object named CollectableCrystal gets the crystal sound; either way it
            // counts as the coin.
            if(other.gameObject.name == "CollectableCrystal")
            {
                FindObjectOfType<AudioManager>().Play("Crystal");
            }
            else
            {
                FindObjectOfType<AudioManager>().Play("CoinCollected");
            }
            

        }

        if (other.CompareTag("Crystal"))
        {
            other.gameObject.SetActive(false);
            coinCollected = true;
            FindObjectOfType<AudioManager>().Play("Crystal");
           
        }

        if (other.CompareTag("OutOfBounds"))
        {
            FindObjectOfType<AudioManager>().Play("KillerHit");
            ballDestroyed = true;
        }
        if(other.CompareTag("GoalPortal"))
        {
            levelWon = true;
        }
        if (other.CompareTag("Killer"))
        {
            // The hit sound plays at once, and the restart flag is only raised 0.1 s later.
            StartCoroutine(WaitAndSound(0.1f));

        }
    }

    IEnumerator WaitAndSound(float seconds)
    {
        FindObjectOfType<AudioManager>().Play("KillerHit");

        yield return new WaitForSeconds(seconds);

        ballDestroyed = true;


    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("MovableObject") || collision.gameObject.CompareTag("RotationPlank") || collision.gameObject.CompareTag("Platform"))
        {
            // Remembers the last plank hit, so repeated contacts with the same one stay silent
            // until a different one is hit. Bouncing planks play their sound every time.
            if(collision.gameObject != otherObject)
            {
                FindObjectOfType<AudioManager>().Play("PlankHit");
                otherObject = collision.gameObject;
            }
            
        }
        if(collision.gameObject.CompareTag("BouncingPlank"))
        {
            FindObjectOfType<AudioManager>().Play("BouncyPlankHit");
        }
       

    }

   


}
