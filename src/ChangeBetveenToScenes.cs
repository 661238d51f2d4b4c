/*
 * Loads a scene by its build index when Change is invoked, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeBetveenToScenes : MonoBehaviour
{

    public void Change(int sceneNumber)
    {
        SceneManager.LoadScene(sceneNumber);
    }
    
}
