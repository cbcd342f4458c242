/*
 * Holds shared static settings: detection of the current platform from Unity's runtime platform,
 * size and speed tuning values, and resource path prefixes.
 */
using UnityEngine;

public class Const{
    
    public static PlatForm GetCurPlatForm()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return PlatForm.Android;
            case RuntimePlatform.IPhonePlayer:
                return PlatForm.IOS;
        }

        // Any platform other than Android or iPhone falls back to PC, including the editor and
        // desktop players.
        return PlatForm.PC;
    }
    
    public static int PlayerSizeRate=80;
    public static int MonsterSizeRate=60;
    public static float speed=5f;
    /// <summary>
    /// Static initializers run in order, so this uses PlayerSizeRate 80 and gives 0.06*80 = 4.8;
    /// changing PlayerSizeRate later does not update it.
    /// </summary>
    public static float offsetY=0.06f*PlayerSizeRate;
    public static float offsetZ=0.01f*PlayerSizeRate;
    public static float modelSize=0.5f;
    public static float movingSpeed=0.5f;
    public static string SelfMadePrefabs = "Prefabs/";
    public static string UIImage = "image/UI/";
    public static string ItemSprite="image/items/";
    public static string PackageSprite="image/packageGird/";
    public static string ModelMonPrefabs="model/monster/";
    public static string ModelRolePrefabs="model/role/";
}
