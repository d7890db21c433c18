/*
 * Runs one level scene, switching between arranging pieces and a run with the ball, applying the
 * gravity direction, restarting after a lost ball and scoring a win. Awake calls LevelLoaded,
 * which records start positions and hides the ball and win UI. LevelStart makes the pieces solid,
 * hides the handles and releases the ball. LevelRestart undoes this and counts a retry. The static
 * Playing flag is read by the dragging, rotation and ball scripts, and the class consumes the
 * levelWon and ballDestroyed flags that PlayerController sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayingManager : MonoBehaviour
{
    /// <summary>
    /// Playing is static, so it is shared by every script and outlives the scene; OnDisable clears
    /// it so the next scene starts in arranging mode.
    /// </summary>
    public static bool Playing = false;
    public static bool gravityDown = true;
    private bool moreThanOneTry;
    public static bool levelWon;
    private bool coinCollected;
    public Text LevelNumberText;


    private int numberOfStarsWhenLoaded;
    private int stars;
    public GameObject UIstar1;
    public GameObject UIstar2;
    public GameObject UIstar3;
    public int menuLevel;

    private GameObject ball;
    private GameObject startPortal;
    private GameObject coin;
    private GameObject[] movableObjects;
    private GameObject[] handles;
    private GameObject[] uiButtonsLevelWon;
    private GameObject[] uiButtonsFromMasterButton;

    private Vector2 coinPosition;
    private Vector2 BallPosition;
    private Vector2 StartPortalPosition;

    private void Awake()
    {
        numberOfStarsWhenLoaded = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name);

        // The label shows the build index, so level numbers follow build order.
        LevelNumberText.text = SceneManager.GetActiveScene().buildIndex.ToString();
        LevelLoaded();

    }
    private void OnDisable()
    {
        Playing = false;
    }



    // Update is called once per frame
    void Update()
    {
        // Space is Pressed client moves the ball
        if (Input.GetKeyDown("space"))
        {
            PlayButtonClicked();
        }
        // you need the A key
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (gravityDown == true)
            {
                GravityUpButtonClicked();
            }
            else if (gravityDown == false)
            {
                GravityDownButtonClicked();
            }

        }
        // Gravity is written every frame from gravityDown: 9.81 pointing down normally, and 9.81
        // pointing up after the A key or the up button.
        if (gravityDown == true)
        {
            Physics2D.gravity = new Vector2(0, -9.81f);
        }
        if (gravityDown == false)
        {
            Physics2D.gravity = new Vector2(0, 9.81f);
        }


        // If the player reaches the goal portal he wins :)
        if (PlayerController.levelWon)
        {
            LevelWon();

            // Each flag is cleared after it is handled, so a win or a loss is processed only once.
            PlayerController.levelWon = false;
        }
        // If the ball is destroyed the level restarts.
        if (PlayerController.ballDestroyed)
        {
            LevelRestart();
            PlayerController.ballDestroyed = false;
        }
    }

    void LevelLoaded()
    {
        // gravityDown is static and would keep the last level's direction, so both it and the
        // physics gravity are reset here.
        Physics2D.gravity = new Vector2(0, -9.81f);
        gravityDown = true;
        // Check and uncheck booleans.
        moreThanOneTry = false;

        levelWon = false;

        UIstar1.SetActive(false);
        UIstar2.SetActive(false);
        UIstar3.SetActive(false) ;

        
        // FindGameObjectsWithTag returns only active objects, so these buttons must start active
        // to be found and hidden. The list is kept so LevelWon can show them again.
        uiButtonsFromMasterButton = GameObject.FindGameObjectsWithTag("UIfromMaster");

        foreach (GameObject button in uiButtonsFromMasterButton)
        {
            button.SetActive(false);
        }

        // These objects are found and hidden here, but LevelWon does not show them again.
        uiButtonsLevelWon = GameObject.FindGameObjectsWithTag("UILevelWon");

        foreach (GameObject button in uiButtonsLevelWon)
        {
            button.SetActive(false);
        }


        // The scene needs one Coin, one Ball and one StartPortal, or the following line throws.
        // The stored positions are where a restart puts the ball and the coin back.
        coin = GameObject.FindGameObjectWithTag("Coin");
        coinPosition = coin.transform.position;
        ball = GameObject.FindGameObjectWithTag("Ball");
        BallPosition = ball.transform.position;
        // The ball stays inactive until LevelStart activates it and hides the start portal.
        ball.SetActive(false);

        startPortal = GameObject.FindGameObjectWithTag("StartPortal");
        StartPortalPosition = startPortal.transform.position;
        startPortal.SetActive(true);


        movableObjects = GameObject.FindGameObjectsWithTag("MovableObject");
        handles = GameObject.FindGameObjectsWithTag("Handle");


        // While arranging, piece colliders are triggers so pieces can overlap freely, and the
        // rotation handles are shown.
        EnableTriggerOnMovableObjects(true);
        EnableHandlesOnRotatableObjects(true);

    }

    void LevelStart()
    {
        // Pieces and handles are looked up again because pieces added from the inventory after load
        // bring new ones. Only active handles are found, so not while playing, when they are hidden.
        movableObjects = GameObject.FindGameObjectsWithTag("MovableObject");
        if (!Playing)
        {
            handles = GameObject.FindGameObjectsWithTag("Handle");
        }

        EnableTriggerOnMovableObjects(false);
        EnableHandlesOnRotatableObjects(false);
        Playing = true;
        ball.SetActive(true);
        startPortal.SetActive(false);

        FindObjectOfType<AudioManager>().Play("LevelStart");
    }

    public void LevelRestart()
    {

        // immediatly restart the level if level is won
        if (levelWon == true)
        {
            // A restart after a win reloads the whole scene, and Awake then resets the stars and
            // buttons.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        // Undoes LevelStart: pieces become triggers again, handles return and the ball goes back
        // to its recorded start. The retry flag set below costs the first-try star in LevelWon.
        EnableTriggerOnMovableObjects(true);
        EnableHandlesOnRotatableObjects(true);
        ResetBallPosition();

        // hide objects again
        moreThanOneTry = true;
        Playing = false;
        ball.transform.rotation = Quaternion.Euler(0, 0, 0);
        ball.SetActive(false);
        startPortal.SetActive(true);
        coin.transform.position = coinPosition;

        coin.SetActive(true);
        // The coin taken on the failed try no longer counts.
        PlayerController.coinCollected = false;
    }

    /// <summary>
    /// Stars appear one after another: the first at once, the second after 1 s and the third after
    /// 2 s, each with a sparkle sound.
    /// </summary>
    IEnumerator WaitFor2Star(GameObject star)
    {
        yield return new WaitForSeconds(1);


        star.SetActive(true);
        FindObjectOfType<AudioManager>().Play("StarSparkle");
    }

    IEnumerator WaitFor3Star(GameObject star)
    {
        yield return new WaitForSeconds(2);

        star.SetActive(true);
        FindObjectOfType<AudioManager>().Play("StarSparkle");
    }

    public void LevelWon()
    {
        FindObjectOfType<AudioManager>().Play("LevelWon");
        levelWon = true;
         // Scoring is 1 star for finishing, plus 1 if there was no restart, plus 1 if the coin was
         // taken on this try. Example: a win on the second try with the coin gives 1 + 0 + 1 = 2
         // stars.
         stars = 1;

        if (moreThanOneTry == false)
        {
            stars += 1;
        }

        if (PlayerController.coinCollected == true)
        {
            stars += 1;
            PlayerController.coinCollected = false;
        }

        ball.SetActive(false);

        if (stars > 0)
        {
            UIstar1.SetActive(true);
            FindObjectOfType<AudioManager>().Play("StarSparkle");
        }

        if (stars > 1)
        {
            StartCoroutine(WaitFor2Star(UIstar2));
        }

        if (stars > 2)
        {

            StartCoroutine(WaitFor3Star(UIstar3));
        }


        // If the level is won, we have to display the UI Buttons.
        foreach (GameObject button in uiButtonsFromMasterButton)
        {
            button.SetActive(true);
        }


        // Saves under the active scene's name, which is the key StarUtil reads through the scene
        // path. It replaces the stored count even when this try earned fewer stars.
        saveStarsForLevel(stars);

    }

    public void saveStarsForLevel(int numberOfStarsThisTry)
    {
        StarUtil.SaveStarsForLevel(SceneManager.GetActiveScene().name, numberOfStarsThisTry);
    }

    private void EnableTriggerOnMovableObjects(bool enable)
    {
        foreach (GameObject gameObject in movableObjects)
        {
            gameObject.GetComponent<Collider2D>().isTrigger = enable;
        }
    }

    private void EnableHandlesOnRotatableObjects(bool enable)
    {
        foreach (GameObject gameObject in handles)
        {
            gameObject.SetActive(enable);
        }
    }

    private void EnableAndDisableUIButtonsFromMaster(bool enable)
    {
        foreach (GameObject button in uiButtonsFromMasterButton)
        {
            button.SetActive(enable);
        }
    }

    private void EnableAndDisableObjects()
    {
        ball.SetActive(true);
        startPortal.SetActive(false);
    }

    // das kommt von OutOfBounds

    public void ResetBallPosition()
    {
        ball.transform.position = BallPosition;
    }

    // this is the default gravity button for the spaceship
    public void GravityDownButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("GravityDown");
        gravityDown = true;
    }

    // this is the anti-gravity button for the spaceship
    public void GravityUpButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("GravityUp");
        gravityDown = false;
    }


    public void PlayButtonClicked()
    {
        LevelStart();
    }

    public void HomeButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        // menuLevel is a build index set in the Inspector.
        SceneManager.LoadScene(menuLevel);
    }

    public void ReplayButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        LevelRestart();
    }

    public void ContinueButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        // Continue loads the next build index as the next level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }




}
