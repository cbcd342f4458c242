/*
 * Main builds the startup object tree in code and only then calls PlayerLoop.Run, so every
 * component added in BuildScene exists before the loop starts. Child turns slash paths into chains
 * of new GameObjects.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 程序入口：搭建首个场景中的对象（UI根节点、顶栏、网络服务、对象池），然后交给主循环
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        BuildScene();
        PlayerLoop.Run();
    }

    public static void BuildScene()
    {
        new GameObject("Mir").AddComponent<SpawnPool>();
        var root = new GameObject("Canvas");
        root.AddComponent<Canvas>();
        Child(root, "uiGroup");
        // Child always creates new nodes: "stateUI/bottomUI" makes stateUI under root and bottomUI
        // under it, and returns bottomUI.
        var bottomUI = Child(root, "stateUI/bottomUI");
        bottomUI.AddComponent<ToggleGroup>();
        foreach (var name in new[] { "battleBtn", "mapBtn", "roleBtn", "missionBtn", "optionBtn" })
        {
            var toggle = Child(bottomUI, name).AddComponent<Toggle>();
            // Only battleBtn starts on; the other four toggles start off.
            toggle.isOn = name == "battleBtn";
        }
        Child(root, "hongbaopool");
        var loading = Child(root, "loadingPage");
        Child(loading, "bar/val").AddComponent<Image>();
        // The bar is built before loadingPage is deactivated, which hides the whole subtree until
        // it is activated again.
        loading.SetActive(false);
        Child(root, "TopUI").AddComponent<TopUI>();
        root.AddComponent<AudioSource>();
        root.AddComponent<VideoAd>();
        root.AddComponent<UIManager>().loadingPage = loading;
        new GameObject("LogicService").AddComponent<LogicService>();
        new GameObject("ChatService").AddComponent<ChatService>();
        new GameObject("LoginService").AddComponent<LoginService>();
    }

    static GameObject Child(GameObject parent, string path)
    {
        foreach (var name in path.Split('/'))
        {
            var node = new GameObject(name);
            node.transform.SetParent(parent.transform);
            parent = node;
        }
        return parent;
    }
}
