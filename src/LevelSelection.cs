/*
 * Sets up the level-select buttons. For each object tagged Levels, the number on its child label
 * becomes the build index its click loads. The same number picks the saved star count that decides
 * which star icons stay visible. The home, previous and next buttons play a click sound and then
 * load the menu or a neighbouring build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public int currentLevelCount;
    public string cl;
    public GameObject[] levels;
    public GameObject firstLevel;
    private void OnEnable()
    {
        levels = GameObject.FindGameObjectsWithTag("Levels");

        // First level object
        firstLevel = levels[0];

        foreach (GameObject item in levels)
        {
            // add a listener
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                // The label is read again when the button is clicked, so the shown number must be
                // a valid build index; a non-numeric label makes short.Parse throw.
                ButtonLevelClick(short.Parse(item.GetComponentInChildren<Text>().text));
            });

            cl = item.GetComponentInChildren<Text>().text;
            
            // Convert it from string to an int.
            currentLevelCount = short.Parse(cl);

            LoadStarsForLevel(item, currentLevelCount);
        }
    }

    private void LoadStarsForLevel(GameObject level, int i)
    {
        int stars = StarUtil.LoadStarsForLevel(i);

        // Each child whose name ends in 1, 2 or 3 is hidden when the saved count is below that
        // digit. With 2 saved stars, only the child whose name ends in 3 is hidden.
        foreach (Transform child in level.transform )
        {
            if (child.name.EndsWith("1") && stars < 1)
            {
                child.gameObject.SetActive(false);
            }
            if (child.name.EndsWith("2") && stars < 2)
            {
                child.gameObject.SetActive(false);
            }
            if (child.name.EndsWith("3") && stars < 3)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void HomeButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(0);
    }

    public void ButtonLevelClick(int buildIndex)
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(buildIndex);
    }

    public void Previous()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
    public void Next()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


}
