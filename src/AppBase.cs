/*
 * Unity startup component: Awake runs OnPreAppCreate, then Main.Start(this), then OnAppCreate.
 * Pause and quit events call overridable hooks, and quit calls Main.Destroy before OnAppQuit.
 */
using UnityEngine;

public class AppBase : MonoBehaviour
{

    public bool isDebug = true;

    void Awake()
    {
        GameStart();
    }

    //启动游戏
    private void GameStart()
    {
        OnPreAppCreate();
        Main.Start(this);
        OnAppCreate();
    }

    protected virtual void OnPreAppCreate()
    {

    }

    protected virtual void OnAppCreate()
    {

    }

    void OnApplicationPause()
    {
        OnAppPause();
    }

    protected virtual void OnAppPause()
    {

    }

    void OnApplicationQuit()
    {
        Main.Destroy();
        OnAppQuit();
    }

    protected virtual void OnAppQuit()
    {

    }

}
