/*
 * Escape advances GameManager's shared level index and loads that scene, or requests quitting when
 * already on the last level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Cartaskipper : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (GameManager.currentLevelIndex + 1 >= GameManager.levelArray.Length)
                Application.Quit();
            else
                GameManager.currentLevelIndex++;
            SceneManager.LoadScene(GameManager.levelArray[GameManager.currentLevelIndex]);
        }
    }
}
