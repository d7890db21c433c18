/*
 * When enabled, adds up the saved stars of build indices 1 to 50; Start then appends that total
 * and a fixed text to the Gratulation label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndManager : MonoBehaviour
{
    private int numberOfLevels = 50;
    public Text Gratulation;
    private int starsInTotal;
    private void OnEnable()
    {
        starsInTotal = 0;
        for (int i = 1; i < (numberOfLevels + 1); i++)
        {
            starsInTotal += StarUtil.LoadStarsForLevel(i);
        }
    }
    void Start()
    {
        Gratulation.text += starsInTotal.ToString();
        Gratulation.text += " von 150 Sternen beendet!";
    }

    void Update()
    {
        
    }
}
