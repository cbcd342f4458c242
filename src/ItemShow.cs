/*
 * Shows a horizontal popup of item detail cards and maps config item ids to equipment types.
 * OpenDialog clears the content area and sizes it for the number of items. It then fills one
 * reused ItemShowCell per item, brings the popup to the front and returns the first cell so the
 * caller can attach buttons. GetItemType reads the config entry's StdMode and returns the matching
 * EquipType.
 */
using UnityEngine;
using UnityEngine.UI;
using LogicSer;
using PlanTable;
/// <summary>
/// Scrollable popup that lays out one ItemShowCell per item passed to OpenDialog; reached through
/// the static instance set in Awake.
/// </summary>
public class ItemShow : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake. GetInstance returns null until a popup has woken.
    /// </summary>
    static ItemShow instance;
    Transform content;
    void Awake()
    {
        instance = this;
        Utils.ButtonEvent(transform.Find("bgMask"), () => gameObject.SetActive(false));
        // The popup hides itself once it is wired up, so it stays invisible until OpenDialog
        // activates it.
        gameObject.SetActive(false);
        content = transform.Find("view/Viewport/Content");
        Utils.CloseAllChild(content);
    }
    public static ItemShow GetInstance()
    {
        return instance;
    }
    public ItemShowCell OpenDialog(params LogicSer.Item[] list)
    {
        int i = 0;
        ItemShowCell cell = null;
        Utils.CloseAllChild(content);
        var rect = content.GetComponent<RectTransform>();
        // One or two items share a fixed width of 720. From three items on, the width is 1080 plus
        // 360 for each item past three, so three items give 1080.
        if (list.Length > 2)
        {
            // Width grows by one 360-unit cell per item past three: four items give 1440.
            rect.sizeDelta = new Vector2(1080 + (list.Length - 3) * 360, 200);
        }
        else
        {
            rect.sizeDelta = new Vector2(720, 200);
        }
        // Child 0 of content is the template for every cell, and the counter i is shared with the
        // reuse helper by ref. The cell built while i is still 0 has its wearing marker hidden,
        // and every later cell shows it. The first cell built is the one returned, and an empty
        // list builds nothing and returns null.
        foreach (var item in list)
        {
            Utils.ReloadViewListWithOldChild(content, ref i, content.GetChild(0), (child) =>
            {
                var showCell = child.GetComponent<ItemShowCell>();
                if (i == 0)
                {
                    showCell.setWearing(false);
                }
                else
                {
                    showCell.setWearing(true);
                }
                showCell.ShowEquip(item);
                if (cell == null)
                {
                    cell = showCell;
                }
            });
        }
        // Moving the popup to the last sibling draws it above the other UI under the same parent.
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        return cell;
    }
    /// <summary>
    /// local id in config
    /// *don't need count*
    /// </summary>
    public static EquipType GetItemType(int itemId)
    {
        var cnf = extendOfConfig.GetConfigById<PlanTable.Item>(itemId);
        // A missing config entry falls back to ItemTypeRubbish, the same as any StdMode code not
        // listed below.
        if(cnf == null)
        {
            return EquipType.ItemTypeRubbish;
        }
        // Several StdMode codes can share one type. For example, 31, 42 and 3 all give
        // ItemTypeScroll, and 90 returns ItemTypeMedal just as 30 does.
        switch (cnf.StdMode)
        {
            case 0:
                {
                    return EquipType.ItemTypeDrug;
                }
            case 31:
            case 42:
            case 3:
                {
                    return EquipType.ItemTypeScroll;
                }
            case 4:
            case 7:
                {
                    return EquipType.ItemTypeBook;
                }
            case 5:
            case 6:
                {
                    return EquipType.ItemTypeWeapon;
                }
            case 10:
                {
                    return EquipType.ItemTypeClothMan;
                }
            case 11:
                {
                    return EquipType.ItemTypeClothWoman;
                }
            case 12:
                {
                    return EquipType.ItemTypeShield;
                }
            case 15:
                {
                    return EquipType.ItemTypeHet;
                }
            case 16:
                {
                    return EquipType.ItemTypeMask;
                }
            case 19:
            case 20:
            case 21:
                {
                    return EquipType.ItemTypeNecklace;
                }
            case 22:
            case 23:
                {
                    return EquipType.ItemTypeRing;
                }
            case 24:
            case 26:
                {
                    return EquipType.ItemTypeHand;
                }
            case 28:
                {
                    return EquipType.ItemTypeHorseMedal;
                }
            case 30:
            case 90:
                {
                    return EquipType.ItemTypeMedal;
                }
            case 49:
                {
                    return EquipType.ItemTypeExpBall;
                }
            case 53:
                {
                    return EquipType.ItemTypeRecoverRock;
                }
            case 52:
            case 62:
                {
                    return EquipType.ItemTypeShoes;
                }
            case 54:
            case 64:
                {
                    return EquipType.ItemTypeBelt;
                }
            case 63:
                {
                    return EquipType.ItemTypeJewel;
                }
            case 65:
                {
                    return EquipType.ItemTypeDrum;
                }
            default:
                {
                    return EquipType.ItemTypeRubbish;
                }
        }
    }
}
