/*
 * Loads scenes by name or build index, either at once or as a coroutine, and runs an optional
 * callback shortly after the requested scene has loaded. Each load call stores its target and
 * callback in static fields and subscribes a sceneLoaded handler that sets the invoke flag. Update
 * on the persistent instance then spots completion, from the async operation's progress or from
 * that flag, and starts WaitTask. WaitTask runs the callback after 0.1 s and unsubscribes both
 * handlers. Only one pending load is tracked, because a new call overwrites the stored target and
 * callback.
 */
using System.Collections;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    static string curLoadSceneName;
    static int curLoadSceneLevel;

    static UnityAction curAction;

    static Thread thread;

    private static AsyncOperation async;
    void Awake()
    {
        
        // The object must survive the scene change, since its Update is what fires callbacks
        // afterwards.
        DontDestroyOnLoad(this.gameObject);
        // Low priority gives async loading less time per frame, which favours frame rate over load
        // speed.
        Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;
    }

    public static AsyncOperation GetAsync()
    {
        return async;
    }
    public static void LoadScene(string sceneName, UnityAction action=null)
    {
        SceneManager.LoadScene(sceneName);
        curLoadSceneName = sceneName;
        curAction = action;
        // Subscribing right after the request still catches the event, because Unity finishes a
        // LoadScene call at the next frame.
        SceneManager.sceneLoaded += loadedNameEve;
    }

    public static void LoadScene(int level, UnityAction action=null)
    {
        SceneManager.LoadScene(level);
        curLoadSceneLevel = level;
        curAction = action;
        SceneManager.sceneLoaded += loadedLevelEve;
        
    }

    public static IEnumerator LoadAsyncScene(string sceneName, UnityAction action=null)
    {
        curLoadSceneName = sceneName;
        curAction = action;
        SceneManager.sceneLoaded += loadedNameEve;
        yield return new WaitForEndOfFrame();
        async = SceneManager.LoadSceneAsync(sceneName);
        yield return async;
    }

    public static IEnumerator LoadAsyncScene(int level, UnityAction action=null)
    {
        curLoadSceneLevel = level;
        curAction = action;

        SceneManager.sceneLoaded += loadedLevelEve;

        yield return new WaitForEndOfFrame();

        async = SceneManager.LoadSceneAsync(level);

        yield return async;
    }

    static void loadedNameEve(Scene s, LoadSceneMode l)
    {
        if (s.name == curLoadSceneName)
        {
            invoke = true;
        }
    }
    
    static void loadedLevelEve(Scene s, LoadSceneMode l)
    {
        if (s.buildIndex == curLoadSceneLevel)
        {
            invoke = true;
        }
    }
    static bool invoke = false;
    // Update is called once per frame
    void Update()
    {
        if (async != null)
        {
            // Progress is truncated to a whole percent, so 0.995 gives 99 and keeps waiting; only
            // 1.0 gives 100.
            if ((int)(async.progress * 100) == 100)
            {
                async = null;
                StartCoroutine(WaitTask(0.1f));
                // Clearing the flag stops the else branch from starting a second WaitTask when the
                // sceneLoaded handler also set it.
                invoke = false;
            }
        }
        else if (invoke)
        {
            // A synchronous load has no async operation: the loaded scene's event starts the wait.
            invoke = false;
            StartCoroutine(WaitTask(0.1f));
        }
    }
    public static IEnumerator WaitTask(float sec)
    {
        yield return new WaitForSeconds(sec);
        // The callback runs at most once per load; removing both handlers does nothing harmful
        // when only one of them was added.
        curAction?.Invoke();
        curAction = null;
        SceneManager.sceneLoaded -= loadedNameEve;
        SceneManager.sceneLoaded -= loadedLevelEve;
    }
}
