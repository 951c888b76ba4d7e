/*
 * Runs after the first scene loads, by the attribute's default timing. If that scene isn't "Main",
 * it flags a local run, remembers the scene's name and loads "Main".
 */
using FishRun;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootBehaviour : MonoBehaviour
{

    [RuntimeInitializeOnLoadMethod]
    static void Boot()
    {
        Scene scene = SceneManager.GetActiveScene();
        if(scene.name != "Main")
        {
            GameConsts.IsLocal = true;
            GameConsts.SceneName = scene.name;
            SceneManager.LoadScene("Main");
        }
    }


}
