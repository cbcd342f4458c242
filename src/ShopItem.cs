/*
 * Fills one shop entry from ShopData and turns a click on it into a purchase dialog. Show first
 * runs load, which caches the child transforms once, then parses ShopInfo, draws the goods slot
 * and the price, and binds a button whose dialog sends BuyShopItem requests for 1, 5 or 50 units.
 */
using DG.Tweening;
using LogicSer;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem:MonoBehaviour
{
    bool loaded;
    Image priceImg;
    Transform itemSlot;
    Text priceCnt;

    /// <summary>
    /// Runs at most once per instance; later calls return at once, so Show can be called again on
    /// the same entry.
    /// </summary>
    void load()
    {
        if (loaded) return;
        loaded = true;
        var root = transform;
        itemSlot = root.Find("item");
        priceCnt = Utils.Find<Text>(root, "price");
        priceImg = Utils.Find<Image>(root, "good");
    }

    public void Show(ShopData data)
    {
        load();
        if (data == null) return;
        // ShopInfo is "goods#count#coin#need", so "3001#2#1#500" shows item 3001 ×2 priced at 500
        // of item 1. An unparsable goods or coin becomes 0, while a bad count or price, or fewer
        // than four parts, throws.
        var arr = data.ShopInfo.Split('#');
        int goods, count, coin, needCnt;
        int.TryParse(arr[0], out goods);
        count = int.Parse(arr[1]);
        int.TryParse(arr[2],out coin);
        needCnt = int.Parse(arr[3]);
        if (itemSlot.childCount > 0)
        {
            // An existing slot is reused and only redrawn, so repeated Show calls never stack
            // slots.
            itemSlot.GetChild(0).GetComponent<ItemSlot>().Show(goods, count);
        }
        else
        {
            var slot = Instantiate(ResourcesLoader.getItemSlotPrefab(), itemSlot).GetComponent<ItemSlot>();
            slot.SetSize();
            slot.Show(goods, count);
        }
        priceImg.sprite = ResourcesLoader.LoadItemImg(coin);
        priceCnt.text = "" + needCnt;

        Utils.ButtonEvent(transform, () =>
        {
            ItemShowCell cell = extendItemShowCell.OpenDialog(new Item()
            {
                ItemId = goods,
                Count = count,
                ItemType = ItemShow.GetItemType(goods)
            });
            // Each buy button sends the config Id of this entry with a fixed count, and the reply
            // handler does nothing locally.
            cell.AddBtnEvent(() => LogicService.GetInstance().net.SendAndListen<ReqBuyShopItem, ResBuyShopItem>(MsgId.BuyShopItem, (req) =>
            {
                req.CnfId = data.Id;
                req.Count = 1;
            }, (res) =>
            {

            }, true), "买1个");
            cell.AddBtnEvent(() => LogicService.GetInstance().net.SendAndListen<ReqBuyShopItem, ResBuyShopItem>(MsgId.BuyShopItem, (req) =>
            {
                req.CnfId = data.Id;
                req.Count = 5;
            }, (res) =>
            {

            }, true), "买5个");
            cell.AddBtnEvent(() => LogicService.GetInstance().net.SendAndListen<ReqBuyShopItem, ResBuyShopItem>(MsgId.BuyShopItem, (req) =>
            {
                req.CnfId = data.Id;
                req.Count = 50;
            }, (res) =>
            {

            }, true), "买50个");
        });
    }
}
