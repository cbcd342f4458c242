// Stand-in for the plug-ins: Tencent GDT ads, PathologicalGames PoolManager and Unity's Android bridge.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tencent.GDT
{
    public static class GDTSDKManager
    {
        internal static bool inited;
        public static void Init() => inited = true;
        public static bool CheckInit() => inited;
    }

    public static class Constants
    {
        public static string intersititialVideoPosId = "interstitial-video";
        public static string intersititialFullScreenVideoPosId = "interstitial-fullscreen-video";
    }

    public class AdError
    {
        readonly int code;
        readonly string msg;

        public AdError(int code, string msg)
        {
            this.code = code;
            this.msg = msg;
        }

        public int GetErrorCode() => code;
        public string GetErrorMsg() => msg;
        public override string ToString() => msg + "(" + code + ")";
    }

    public interface IUnifiedInterstitialAdListener
    {
        void OnAdLoaded();
        void OnError(AdError error);
        void OnAdShown();
        void OnAdExposured();
        void OnAdClicked();
        void OnAdLeaveApp();
        void OnAdClosed();
        void OnVideoCached();
        void OnVideoInit();
        void OnVideoLoading();
        void OnVideoStarted();
        void OnVideoPaused();
        void OnVideoCompleted();
        void OnVideoError();
        void OnVideoDetailPageShown();
        void OnVideoDetailPageClosed();
    }

    // An ad loads half a second after the request and plays for its minimum duration (5 s unless set) on the loop's clock.
    public class UnifiedInterstitialAd
    {
        readonly string posId;
        IUnifiedInterstitialAdListener listener;
        int minDuration = 5, maxDuration = 60;
        bool loaded;

        public UnifiedInterstitialAd(string posId) => this.posId = posId;
        public void SetListener(IUnifiedInterstitialAdListener listener) => this.listener = listener;
        public void SetVideoMuted(bool muted) { }
        public void SetMaxVideoDuration(int seconds) => maxDuration = seconds;
        public void SetMinVideoDuration(int seconds) => minDuration = seconds;
        public void LoadAd() => Load();
        public void LoadFullScreenAd() => Load();
        public void Show() => Play();
        public void ShowFullScreenAd() => Play();

        void Load()
        {
            var l = listener;
            l?.OnVideoLoading();
            PlayerLoop.After(0.5f, () =>
            {
                loaded = true;
                l?.OnAdLoaded();
                l?.OnVideoCached();
            });
        }

        void Play()
        {
            var l = listener;
            if (!loaded)
            {
                l?.OnError(new AdError(4014, "广告未加载"));
                return;
            }
            loaded = false;
            Debug.Log("[ad] " + posId + " plays " + Math.Min(minDuration, maxDuration) + " s");
            l?.OnAdShown();
            l?.OnAdExposured();
            l?.OnVideoInit();
            l?.OnVideoStarted();
            PlayerLoop.After(Math.Min(minDuration, maxDuration), () =>
            {
                l?.OnVideoCompleted();
                l?.OnAdClosed();
            });
        }
    }
}

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class PrefabPool
    {
        public Transform prefab;
        internal readonly List<Transform> spawned = new List<Transform>(), despawned = new List<Transform>();
        public PrefabPool(Transform prefab) => this.prefab = prefab;
    }

    // Registers itself in PoolManager.Pools under poolName (the object's name when empty) on Awake.
    public sealed class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly Dictionary<string, PrefabPool> prefabs = new Dictionary<string, PrefabPool>();

        void Awake()
        {
            if (poolName == "") poolName = name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out var p) && ReferenceEquals(p, this)) PoolManager.Pools.Remove(poolName);
        }

        public PrefabPool CreatePrefabPool(PrefabPool prefabPool)
        {
            if (!prefabs.ContainsKey(prefabPool.prefab.name)) prefabs[prefabPool.prefab.name] = prefabPool;
            return prefabs[prefabPool.prefab.name];
        }

        public Transform Spawn(string prefabName)
        {
            if (!prefabs.TryGetValue(prefabName, out var pp))
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab pool for " + prefabName);
                return null;
            }
            pp.despawned.RemoveAll(t => t == null);
            var inst = pp.despawned.FirstOrDefault();
            if (inst is null)
            {
                inst = Instantiate(pp.prefab, transform);
                pp.spawned.Add(inst);
            }
            else
            {
                pp.despawned.Remove(inst);
                inst.SetParent(transform);
            }
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            instance.gameObject.SetActive(false);
            instance.SetParent(parent);
            var pp = prefabs.Values.FirstOrDefault(p => p.spawned.Contains(instance));
            if (pp != null && !pp.despawned.Contains(instance)) pp.despawned.Add(instance);
        }
    }
}

namespace UnityEngine
{
    // No Java here: a static call is written to the log (an Android toast shows up as its text).
    public class AndroidJavaObject
    {
        internal readonly string className;
        /// <summary>
        /// Only the class name is kept and the arguments are ignored. No Java object is built,
        /// unlike Unity, where this constructor creates a Java instance with those arguments.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) => this.className = className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args) =>
            Debug.Log("[android] " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a)) + ")");

        /// <summary>
        /// No Java field is read here, unlike Unity, which returns the static field's value. Asking
        /// for an AndroidJavaObject gives a new object named "class.field", which CallStatic then
        /// logs by that name. Any other type gives its default.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName) =>
            typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(className + "." + fieldName) : default;
    }
}
