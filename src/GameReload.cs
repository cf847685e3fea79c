/*
 * Restarts the game by loading a "reload" scene whose GameReload component runs a teardown spread
 * over frames and then loads the launcher scene. Each Update advances one step: an idle frame,
 * DestroyAll, DestroyMotionFramework, then loading "launcher", after which it stops. Awake sets
 * _reloading so GameLauncher skips initializing UniEvent again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using YooAsset;

public class GameReload : MonoBehaviour
{
    public static bool _reloading = false;

    enum ESteps
    {
        None,
        WaitOnce,
        DestroyAll,
        DestroyMF,
        Launcher
    }

    private ESteps _steps = ESteps.None;
    
    public static void ReloadGame()
    {
        Fish.GameLogger.LogWarning("ReloadGame111.......");
        SceneManager.LoadScene("reload");
    }


    private void Awake()
    {
        _steps = ESteps.WaitOnce;
        _reloading = true;
        Fish.Global.currentScene = "reload";
    }
    
    void Update()
    {
        if (_steps == ESteps.None)
            return;

        // The first Update does nothing, so teardown begins on the following frame.
        if (_steps == ESteps.WaitOnce)
        {
            _steps = ESteps.DestroyAll;
            return;
        }

        if (_steps == ESteps.DestroyAll)
        {
            GameDestroy.DestroyAll();
            _steps = ESteps.DestroyMF;
            return;
        }

        // Running on its own frame means objects passed to Object.Destroy in DestroyAll are gone
        // before UniFramework and YooAsset are torn down.
        if (_steps == ESteps.DestroyMF)
        {
            GameDestroy.DestroyMotionFramework();
            _steps = ESteps.Launcher;
            return;
        }

        if (_steps == ESteps.Launcher)
        {
            // Reset to None before loading, so the step cannot run twice.
            _steps = ESteps.None;
            SceneManager.LoadScene("launcher");
        }
    }
}
