/*
 * Wraps the PoolManager spawn pool named "Mir" in static helpers that register prefabs, spawn
 * instances and despawn them back. Every method first compares the active scene name with the
 * cached one and re-reads the pool on a change, so a pool held from a previous scene is replaced
 * before use. Get either detaches the spawned transform or reparents it, and the generic overloads
 * add a component lookup.
 */
using UnityEngine;
using PathologicalGames;
using UnityEngine.SceneManagement;
public class NodePool {
	static string thisSceneName;
    /// <summary>
    /// Read once when the type is initialised; thisSceneName starts null, so the first call
    /// re-reads the pool anyway.
    /// </summary>
    static SpawnPool pool = PoolManager.Pools["Mir"];
    /// <summary>
    /// 添加预实例化物体
    /// </summary>
    /// <param name="prefab"></param>
    public static void AddSpawnObj(Transform prefab) {
        var currSceneName = SceneManager.GetActiveScene().name;
        if (pool == null||thisSceneName != currSceneName) {
            // 修改新建或者调用
            pool = PoolManager.Pools["Mir"];
            thisSceneName = currSceneName; 
                 }
        pool.CreatePrefabPool(new PrefabPool(prefab));
    }
    public static void Put(GameObject obj) {
        Put(obj.transform);
    }
    public static void Put(Transform trans) {
        if(null == trans) {
            return;
        }
        var currSceneName = SceneManager.GetActiveScene().name;
        if (pool == null || thisSceneName != currSceneName) {
            // 修改新建或者调用
            pool = PoolManager.Pools["Mir"];
            thisSceneName = currSceneName; 
        }
        // An object already parented to the pool is skipped, so it is not despawned a second time.
        if (trans.parent != pool.transform)
            pool.Despawn(trans, pool.transform);
    }
    public static Transform Get(string nameOfPrefab) {
        var currSceneName = SceneManager.GetActiveScene().name;
        if (pool == null || thisSceneName != currSceneName) {
            // 修改新建或者调用
            pool = PoolManager.Pools["Mir"];
            thisSceneName = currSceneName; 
        }            var tran = pool.Spawn(nameOfPrefab);
        // Clearing the parent leaves the instance at the scene root.
        tran.SetParent(null);
        return tran;
    }
    public static Transform Get(string nameOfPrefab, Transform parent) {
        var currSceneName = SceneManager.GetActiveScene().name;
        if (pool == null || thisSceneName != currSceneName) {
            // 修改新建或者调用
            pool = PoolManager.Pools["Mir"];
            thisSceneName = currSceneName; 
        }          
        var tran = pool.Spawn(nameOfPrefab);
        tran.SetParent(parent);
        tran.localPosition = Vector3.zero;
        return tran;
    }
    public static T Get<T>(string nameOfPrefab, Transform parent) {
        return Get(nameOfPrefab, parent).GetComponent<T>();
    }
    public static T Get<T>(string nameOfPrefab) {
        return Get(nameOfPrefab).GetComponent<T>();
    }
}
