/*
 * Handles the main menu actions. It picks which level Play opens, loads the other menu scenes by
 * fixed build index, and can reset or fill the saved stars of levels 1 to 50. Each button plays a
 * click sound first.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class StartLevel : MonoBehaviour
{
    public Button PlayButton;
    public Button ResetButton;
    public Text PortalPuzzle;


    private int nextScene = 1;
    
    private void OnEnable(){
        // Play opens the first build index from 1 to 50 with no saved stars. If every one has
        // stars, it stays at 1.
        for(int i = 1; i < 51; i++)
            {
            if(StarUtil.LoadStarsForLevel(i) < 1)
            {
                nextScene = i;
                break;
            }
           }
    }
    public void PlayButtonClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        Debug.Log("Play Clicked");
        SceneManager.LoadScene(nextScene);
    }

    public void LevelSelectionClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(52);
    }

    public void SettingsClicked()
    { 
        FindObjectOfType<AudioManager>().Play("ButtonClicked");

        SceneManager.LoadScene(51);
    }

    public void ResetClicked(int n)
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");

        // The argument is overwritten, so every call covers build indices 1 to 50 whatever the
        // button passes.
        n = 51;

        for (int i = 1; i < n; i++)
        {
            string sceneName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));
            Debug.Log("Scene name: " + sceneName);

            // Uses the same scene-file-name key as StarUtil, so a 0 here reads as an unplayed
            // level.
            PlayerPrefs.SetInt(sceneName, 0);
        }
        // Play then opens level 1 again.
        OnEnable();
    }

    public void FinishedEveryLevelClicked(int n)
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");

        n = 51;

        for (int i = 1; i < n; i++)
        {
            string sceneName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));
            Debug.Log("Scene name: " + sceneName);

            // Setting 3 for every level marks them all fully starred; nextScene is not recomputed
            // here.
            PlayerPrefs.SetInt(sceneName, 3);
        }
    }


    public void QuitClicked()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }

}
