/*
 * Runs the trading screen: a row of equipment-type buttons, each of which asks the server for the
 * items on sale of that type and shows the reply as a grid of TradeGood cells. Awake builds the
 * buttons from one template child and labels and wires each one through SetButton. A reply goes to
 * ShowAllList, which starts showList as a coroutine. showList hides the current cells, reuses
 * them, creates new ones from a prefab when needed, and spreads the work over several frames.
 * TradeGood fills one cell from a SellBean, and EquipShowSlot shows an equipment's name and icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unity.Scripts.Service;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 交易
/// 
/// </summary>
public class Trade : MonoBehaviour
{
    void Awake()
    {
        var btnList = transform.Find("kindGroup/view/Content");
        // The template itself becomes the weapon button, and the other nine types are clones
        // appended to the same list in the order below.
        var btnTemp = transform.Find("kindGroup/view/Content/btn");
        SetButton(btnTemp, LogicSer.EquipType.ItemTypeWeapon);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeClothMan);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeClothWoman);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeHet);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeNecklace);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeMedal);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeRing);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeHand);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeBelt);
        SetButton(Instantiate(btnTemp, btnList), LogicSer.EquipType.ItemTypeShoes);
       


    }
    /// <summary>
    /// 显示出售列表
    /// </summary>
    public void ShowAllList(LogicSer.SellBean[] list)
    {
        // The coroutine runs on the UIManager instance rather than on this component.
        UIManager.GetInstance().StartCoroutine(showList(list));
    }
    private IEnumerator showList(LogicSer.SellBean[] list)
    {
        var content = transform.Find("goodList/view/Content");
        var goodPrefab = ResourcesLoader.Load<Transform>("prefab/trade/goodSlot");
        // The count is taken before anything is created, so only the children that existed at the
        // start are reused.
        int totalNum = content.childCount;
        content.AllChild((c) => {
            c.gameObject.SetActive(false);
            return true;
        });
        int lineCount = 0;
        foreach (var sellData in list)
        {
            Transform good;
            if (totalNum > 0)
            {
                // Pre-existing cells are reused from the last child backwards, and once they run
                // out new cells are created from the prefab.
                good = content.GetChild(totalNum - 1);
                totalNum--;
            }
            else
            {
                good = Instantiate(goodPrefab, content);
            }
            var slot = good.GetComponent<TradeGood>();
            slot.gameObject.SetActive(true);
            slot.Show(sellData);
            lineCount++;
            // Pauses one frame after every fourth good: with 10 goods it yields after the 4th and
            // the 8th, and the last two are filled in the third frame.
            if (lineCount >3)
            {
                lineCount = 0;
                yield return 1;
            }
        }
    }
    private void SetButton(Transform btn,LogicSer.EquipType tp)
    {
        // Sets the button label for each equipment type, and a type not listed here keeps the
        // template's text.
        switch (tp)
        {
            case LogicSer.EquipType.ItemTypeClothMan:
                btn.transform.Find<Text>("Text").text = "男衣";
            break;
             case LogicSer.EquipType.ItemTypeClothWoman:
                btn.transform.Find<Text>("Text").text = "女衣";
            break;
            case LogicSer.EquipType.ItemTypeWeapon:
                btn.transform.Find<Text>("Text").text = "武器";
                break;
            case LogicSer.EquipType.ItemTypeHand:
                btn.transform.Find<Text>("Text").text = "手镯";
                break;
            case LogicSer.EquipType.ItemTypeHet:
                btn.transform.Find<Text>("Text").text = "头盔";
                break;
            case LogicSer.EquipType.ItemTypeRing:
                btn.transform.Find<Text>("Text").text = "戒指";
                break;
            case LogicSer.EquipType.ItemTypeMedal:
                btn.transform.Find<Text>("Text").text = "勋章";
                break;
            case LogicSer.EquipType.ItemTypeNecklace:
                btn.transform.Find<Text>("Text").text = "项链";
                break;
            case LogicSer.EquipType.ItemTypeBelt:
                btn.transform.Find<Text>("Text").text = "腰带";
                break;
            case LogicSer.EquipType.ItemTypeShoes:
                btn.transform.Find<Text>("Text").text = "鞋子";
                break;
        }
        Utils.ButtonEvent(btn, () =>
        {
            var socket = LogicService.GetInstance().net;
            socket.SendDataToServer<LogicSer.ReqShowSellItem>(LogicSer.MsgId.ShowSellItem, (req) =>
            {
                // Each button captures its own tp, so it requests only its own item type.
                req.Tp = tp;
            }, false);
            socket.RegistFunc<LogicSer.ResShowSellItem>(LogicSer.MsgId.ShowSellItem, (res) =>
            {
                ShowAllList(res.List.ToArray());
            });
        });
    }
}
//交易单个物品信息
public class TradeGood : MonoBehaviour
{
    private bool loaded = false;
    private Image img;
    private Image priceItem;
    private Text itemName;
    private Text sellPrice;
    private Text sellCnt;
    private void load()
    {
        if (loaded)
            return;
        loaded = true;
        img = transform.Find<Image>("bgslot/img");
        priceItem = transform.Find<Image>("priceItem");

        itemName = transform.Find<Text>("itemName");
        sellPrice = transform.Find<Text>("cnt");
        sellCnt = transform.Find<Text>("bgslot/itemCnt");
    }
    public void Show(LogicSer.SellBean bean)
    {
        load();
        var mgr = PlanTable.ConfigManager.GetInstance();
        // This depends on the enum order: types up to ItemTypeShoes show their star level as "+n",
        // and any later type shows its stack count.
        if (bean.Good.ItemType <= LogicSer.EquipType.ItemTypeShoes)
        {
            sellCnt.text = ("+" + bean.Good.Star);
        }
        else
        {
            sellCnt.text = ("" + bean.Good.Count);
        }
        var cnf = mgr.GetConfigById<PlanTable.Item>(bean.Good.ItemId);
        // The price is itself an item, so its icon comes from the item config of Price.ItemId.
        var priceCnf = mgr.GetConfigById<PlanTable.Item>(bean.Price.ItemId);
        itemName.text = cnf.Name;
        ResourcesLoader.Load<Sprite>("item/" + cnf.Looks, (s) =>
        {
            img.sprite = s;
        });
        ResourcesLoader.Load<Sprite>("item/" + priceCnf.Looks, (s) =>
        {
            priceItem.sprite = s;
            // The price number is written in the price icon's load callback, so it appears
            // together with the icon.
            sellPrice.text = ("" + bean.Price.Count);
        });
    }
}
/// <summary>
/// 交易装备信息展示
/// </summary>
public class EquipShowSlot : MonoBehaviour
{

    private Text attribute;
    private Text nameOfItem;
    private Image item;
    private bool init = false;
    /// <summary>
    /// Unity message names are case-sensitive, so Unity does not call this lowercase method itself.
    /// Show calls it, and init limits the lookups to the first call.
    /// </summary>
    void awake()
    {
        if (init)
            return;
        init = true;
        attribute = transform.Find<Text>("attribute");
        nameOfItem = transform.Find<Text>("name");
        item = transform.Find<Image>("item/slot");
    }
    public void Show(LogicSer.Equip equip)
    {
        awake();
        var shopItem = equip.Item;
        var config = PlanTable.ConfigManager.GetInstance().GetConfigById<PlanTable.Item>(shopItem.ItemId);
        // An unknown item id leaves the slot as it was.
        if (config == null)
        {
            return;
        }
        // A star suffix is added only when Star is above 0, so Star 3 gives "name+3".
        nameOfItem.text = config.Name + (shopItem.Star > 0 ? $"+{shopItem.Star}" : "");
        ResourcesLoader.Load<Sprite>("item/" + config.Looks, (img) =>
        {
            item.sprite = img;
        });

    }

}
