/*
 * Draws one item in a slot: icon, name, stack count and a background chosen by star value, with an
 * animated effect for the top star. Child references are looked up on the first Show and cached.
 * Show resets the check mark, tint, effect and texts before drawing, so a reused slot carries
 * nothing over from its last item. The remaining public methods let callers change the tint, check
 * mark and size from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LogicSer;
using System;

public class ItemSlot : MonoBehaviour
{
    static string root = "animation/";
    static string bgImgRoot = "common/itemImg/";
    Image itemImg;
    Image bgImg;
    SrcAnimator effect;
    Text count;
    Text lvUp;

    Text itemName;

    /// <summary>
    /// Guards load so the child lookups run only once.
    /// </summary>
    bool loaded = false;

    GameObject check;

    /// <summary>
    /// Finds and caches the slot's child parts; once the flag is set, later calls return at once.
    /// </summary>
    void load()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        this.itemImg = Utils.Find<Image>(transform, "itemMask/item");
        effect = Utils.Find<SrcAnimator>(transform, "effect");
        count = Utils.Find<Text>(transform, "count");
        lvUp = Utils.Find<Text>(transform, "lvUp");
        bgImg = Utils.Find<Image>(transform, "bg");
        check = transform.Find("check").gameObject;
        itemName = Utils.Find<Text>(transform, "name");
    }

    public void Show(LogicSer.Item item)
    {
        load();
        SetWhite();
        SetCheck(false);
        effect.gameObject.SetActive(false);

        gameObject.SetActive(true);
        lvUp.text = "";
        itemName.text = "";
        // A null item hides the slot and logs an error.
        if (item == null)
        {
            gameObject.SetActive(false);
            Log.Error("item is null");
            return;
        }
        PlanTable.Item row = extendOfConfig.GetConfigById<PlanTable.Item>(item.ItemId);
        // An id missing from the item table leaves an empty slot with the star-0 background and no
        // count.
        if (row == null)
        {
            this.itemImg.sprite = null;
            effect.gameObject.SetActive(false);
            count.text = "";
            flashBg(0);
            return;
        }

        itemName.text = row.Name;

        this.itemImg.sprite = ResourcesLoader.LoadItemImg(row.Id);
        this.itemImg.SetNativeSize();
        // Single items show no count: a count of 1 leaves the text empty, while a count of 250 is
        // formatted by NumShowChinese.
        count.text = item.Count > 1 ? Utils.NumShowChinese(item.Count) : "";


        flashBg(item.Star);
    }

    /// <summary>
    /// Picks the background sprite for the star value. Sprites arrive through loader callbacks, so
    /// bgImg changes whenever each callback runs. Star 5 also loads every sprite under the orange
    /// animation path and plays them in the effect. Values outside 0 to 5 hide the effect and keep
    /// the current background.
    /// </summary>
    void flashBg(int star)
    {
        switch (star)
        {
            case 0:
                ResourcesLoader.Load<Sprite>(bgImgRoot + "bai" , (Sprite img) =>
                {
                    bgImg.sprite = img;
                });
                effect.gameObject.SetActive(false);
                break;
            // Stars 1 to 4 leave the effect as it is, which Show has already hidden.
            case 1:
                ResourcesLoader.Load<Sprite>(bgImgRoot + "lu", (Sprite img) =>
                {
                    bgImg.sprite = img;
                });
                break;
            case 2:
                ResourcesLoader.Load<Sprite>(bgImgRoot + "lan",  (Sprite img) =>
                {
                    bgImg.sprite = img;
                });
                break;
            case 3:
                ResourcesLoader.Load<Sprite>(bgImgRoot + "hong",  (Sprite img) =>
                {
                    bgImg.sprite = img;
                });
                break;
            case 4:
                ResourcesLoader.Load<Sprite>(bgImgRoot + "zi", (Sprite img) =>
                {
                    bgImg.sprite = img;
                });
                break;
            case 5:
                ResourcesLoader.LoadAll<Sprite>(root + "orange",  (Sprite[] list) =>
                {
                    effect.gameObject.SetActive(true);
                    effect.SetClips(list, 10, true);
                }, false);
                ResourcesLoader.Load<Sprite>(bgImgRoot + "huang", (Sprite img) =>
                {
                    bgImg.sprite = img;
                });
                break;
            default:
                effect.gameObject.SetActive(false);
                break;
        }
    }

    public void Show(int itemId, int itemCnt = 1)
    {
        // Wraps a bare id and count into an Item, with the type taken from ItemShow, so both
        // overloads share one drawing path.
        LogicSer.Item item = new LogicSer.Item() { ItemId = itemId, Count = itemCnt, ItemType = ItemShow.GetItemType(itemId) };
        Show(item);
    }
    public void SetCheck(bool check)
    {
        this.check.SetActive(check);
    }
    public void SetWhite()
    {
        itemImg.color = Color.white;
    }

    public void SetBlack()
    {
        this.itemImg.color = Utils.HexToColor("505050FF");
    }

    /// <summary>
    /// Stretches the slot to its parent's rect; with no parent it does nothing.
    /// </summary>
    public void SetSize()
    {
        if (this.transform.parent == null)
        {
            return;
        }
        RectTransform parentTrans = transform.parent.GetComponent<RectTransform>();
        this.transform.GetComponent<RectTransform>().sizeDelta = parentTrans.rect.size;
    }

    public void SetSize(int x, int y)
    {
        this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
    }


    public void SetSize(Vector2 size)
    {
        this.transform.GetComponent<RectTransform>().sizeDelta = size;
    }

    /// <summary>
    /// 非物品列中使用的
    /// </summary>
    /// <param name="size"></param>
    public void ResetSmallSize(int size)
    {
        // Sets a square size with both sides equal to the given value.
        Vector2 newSize = new Vector2(size, size);
        this.GetComponent<RectTransform>().sizeDelta = newSize;
    }
}
