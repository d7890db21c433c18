/*
 * Stores each level's star count in PlayerPrefs, keyed by the scene file name; a level that was
 * never saved reads as 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class StarUtil{
    public static int LoadStarsForLevel(int index){
        return PlayerPrefs.GetInt(Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(index)));
        }

    public static void SaveStarsForLevel(string sceneName, int stars){
            PlayerPrefs.SetInt(sceneName,stars);
    }   
}
