/*
 * Lets other code react when a GameObject is shown or hidden. The extension methods find or add a
 * single GameObjectActiveListener on the object and hand it a callback, which OnEnable then calls
 * with true and OnDisable calls with false.
 */
using UnityEngine;
using UnityEngine.Events;

/*****非常有用******监听物品的显示和隐藏事件***/
public class GameObjectActiveListener : MonoBehaviour
{
    UnityAction<bool> enableEvent;
    public void ListenEnableDisableEvent(UnityAction<bool> callback)
    {
        // Assigning here replaces any earlier callback, so only the latest registered caller is
        // notified.
        enableEvent = callback;
    }
    private void OnEnable()
    {
        enableEvent?.Invoke(true);
    }

    private void OnDisable()
    {
        enableEvent?.Invoke(false);
    }
}

public static class _GameObjectActiveListener
{
    /// <summary>
    /// 监听物品的显示和隐藏事件
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="callback"></param>
    public static void ListenActiveEvent(this GameObject obj, UnityAction<bool> callback)
    {
        GameObjectActiveListener listener = obj.GetComponent<GameObjectActiveListener>();
        // Reusing an existing component keeps one listener per object.
        if (listener == null)
        {
            listener = obj.AddComponent<GameObjectActiveListener>();
        }
        listener.ListenEnableDisableEvent(callback);
    }

    public static void ListenActiveEvent(this Transform obj, UnityAction<bool> callback)
    {
        obj.gameObject.ListenActiveEvent(callback);
    }
}
