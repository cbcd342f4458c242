/*
 * Builds a two-tab lottery screen. Awake creates gold and diamond tab buttons under btnGroup,
 * links each toggle to showing its matching page object, and then fills both pages. Each page
 * reads prices and ticket item ids from the Global config row with id 1. It then labels four
 * buttons with a price icon and amount, and wires each button to a confirmation prompt that sends
 * a LotteryPick request. The four buttons on a page differ only in PickType (single or ten) and
 * UseItem.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Expects children named btnGroup, gold and diamond. Awake and both Load methods look them up by
/// those names with Transform.Find.
/// </summary>
public class LotteryPage : MonoBehaviour
{
    void Awake()
    {
        var btnGroup = transform.Find("btnGroup");

        int tabIndex = 0;
        // Both entries share tabIndex, so the second call builds the next child under btnGroup.
        // The first child is the gold tab and the second is the diamond tab; the isOn set at the
        // end relies on this order.
        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, delegate (Transform child) {
            Utils.Find<Text>(child, "Text").text = "金币抽奖";
            child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool val) {
                transform.Find("gold").gameObject.SetActive(val);
            });
        });

        Utils.ReloadViewListWithOldChild(btnGroup, ref tabIndex, delegate (Transform child) {
            Utils.Find<Text>(child, "Text").text = "元宝抽奖";
            var toggle = child.GetComponent<Toggle>();

            // Hides the diamond page up front, so it only becomes visible through the toggle
            // listener below.
            this.transform.Find("diamond").gameObject.SetActive(false);
            // The returned check runs each time this tab is switched on. When it returns false,
            // the listener returns before activating the diamond page, so the page stays hidden.
            // Switching the tab off always hides the page.
            var check = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.DiamondPick, true);
            child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool val) {
                if (val && !check.Invoke())
                {
                    return;
                }
                transform.Find("diamond").gameObject.SetActive(val);
            });
        });


        // Setting Toggle.isOn raises onValueChanged when the value changes, so this fires the gold
        // listener above and shows the gold page. It must come after the listeners are added.
        btnGroup.GetChild(0).GetComponent<Toggle>().isOn = true;
        // Both pages are filled whether or not they are visible, because Transform.Find still
        // reaches inactive children.
        LoadGoldPage();
        LoadDiamondPage();
    }

    void LoadGoldPage()
    {
        Transform _root = transform.Find("gold");
        // LotterGoodNeed holds '#'-separated prices, and this method reads indices 0 and 1. For
        // example, "100#900#50#450" gives singlePrice 100 and tenPrice 900. A failed parse leaves
        // 0, and a string with fewer than two parts throws IndexOutOfRangeException.
        var glbCfg = extendOfConfig.GetConfigById<PlanTable.Global>(1);
        string[] need = glbCfg.LotterGoodNeed.Split('#');
        int.TryParse(need[0], out int singlePrice);
        int.TryParse(need[1], out int tenPrice);
        // LotterNeed holds the ticket item ids. The gold page reads index 0 and the diamond page
        // reads index 1.
        int.TryParse(glbCfg.LotterNeed.Split('#')[0], out int ticketItemId);

        // btn1 is a single draw whose price icon is the item ServerData.gameCoinId.
        Utils.Find<Image>(_root, "btn1/price").sprite = ResourcesLoader.LoadItemImg(ServerData.gameCoinId);
        Utils.Find<Text>(_root, "btn1/price/val").text = Utils.NumShowChinese(singlePrice);
        var net = LogicService.GetInstance().net;
        // Each button opens a confirm prompt first, and only the confirm callback sends the
        // request. The first delegate passed to SendAndListen fills in the request fields before
        // it is sent.
        Utils.ButtonEvent(_root.Find("btn1"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.GoldSinglePick;
                    // UseItem false spends coins at the singlePrice. UseItem true spends the
                    // ticket item.
                    req.UseItem = false;
                },
                delegate (LogicSer.ResLotteryPick res)
                {                    
                });
            });
        });

        // btn11 is a single draw priced at one ticket of ticketItemId, with a fixed label.
        Utils.Find<Image>(_root, "btn11/price").sprite = ResourcesLoader.LoadItemImg(ticketItemId);
        Utils.Find<Text>(_root, "btn11/price/val").text = "1";
        Utils.ButtonEvent(_root.Find("btn11"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.GoldSinglePick;
                    req.UseItem = true;
                },
                delegate (LogicSer.ResLotteryPick res)
                {
                });
            });
        });

        // btn2 is the ten-draw button paid in the same item as btn1, labelled with tenPrice.
        Utils.Find<Image>(_root, "btn2/price").sprite = ResourcesLoader.LoadItemImg(ServerData.gameCoinId);
        Utils.Find<Text>(_root, "btn2/price/val").text = Utils.NumShowChinese(tenPrice);
        Utils.ButtonEvent(_root.Find("btn2"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.GoldTenPick;
                    req.UseItem = false;
                },
                delegate (LogicSer.ResLotteryPick res) {
                });
            });
        });

        Utils.Find<Image>(_root, "btn22/price").sprite = ResourcesLoader.LoadItemImg(ticketItemId);
        // Ten tickets per ten-times draw. This label is fixed text and is kept separate from
        // tenPrice.
        Utils.Find<Text>(_root, "btn22/price/val").text = "10";
        // This button matches btn2 except that it sets UseItem to true, so the request asks to
        // spend tickets.
        Utils.ButtonEvent(_root.Find("btn22"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.GoldTenPick;
                    req.UseItem = true;
                },
                delegate (LogicSer.ResLotteryPick res) {
                });
            });
        });
    }

    void LoadDiamondPage()
    {
        Transform _root = transform.Find("diamond");
        var glbCfg = extendOfConfig.GetConfigById<PlanTable.Global>(1);
        string[] need = glbCfg.LotterGoodNeed.Split('#');
        // Reads indices 2 and 3 of the same price list. With "100#900#50#450" that gives
        // singlePrice 50 and tenPrice 450.
        int.TryParse(need[2], out int singlePrice);
        int.TryParse(need[3], out int tenPrice);
        // Index 1 is the diamond page's ticket item. The split needs at least two parts or this
        // line throws.
        int.TryParse(glbCfg.LotterNeed.Split('#')[1], out int ticketItemId);

        // Prices on this page show the item ServerData.gameGoldId instead of the coin item used on
        // the gold page.
        Utils.Find<Image>(_root, "btn1/price").sprite = ResourcesLoader.LoadItemImg(ServerData.gameGoldId);
        Utils.Find<Text>(_root, "btn1/price/val").text = Utils.NumShowChinese(singlePrice);
        var net = LogicService.GetInstance().net;
        Utils.ButtonEvent(_root.Find("btn1"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.DiamondSinglePick;
                    req.UseItem = false;
                },
                delegate (LogicSer.ResLotteryPick res)
                {
                });
            });
        });

        Utils.Find<Image>(_root, "btn11/price").sprite = ResourcesLoader.LoadItemImg(ticketItemId);
        Utils.Find<Text>(_root, "btn11/price/val").text = "1";
        // The buttons mirror the gold page. btn11 and btn22 send UseItem true with the diamond
        // ticket, while btn1 and btn2 send UseItem false. Only PickType differs from the gold
        // page.
        Utils.ButtonEvent(_root.Find("btn11"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.DiamondSinglePick;
                    req.UseItem = true;
                },
                delegate (LogicSer.ResLotteryPick res)
                {
                });
            });
        });

        Utils.Find<Image>(_root, "btn2/price").sprite = ResourcesLoader.LoadItemImg(ServerData.gameGoldId);
        Utils.Find<Text>(_root, "btn2/price/val").text = Utils.NumShowChinese(tenPrice);
        Utils.ButtonEvent(_root.Find("btn2"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.DiamondTenPick;
                    req.UseItem = false;
                },
                delegate (LogicSer.ResLotteryPick res) {
                });
            });
        });

        Utils.Find<Image>(_root, "btn22/price").sprite = ResourcesLoader.LoadItemImg(ticketItemId);
        Utils.Find<Text>(_root, "btn22/price/val").text = "10";
        // This is the ten-draw ticket button, labelled with a fixed 10 like its gold counterpart.
        Utils.ButtonEvent(_root.Find("btn22"), delegate () {
            ExtentOfTips.Confirm("确定开始抽奖吗?", delegate () {
                net.SendAndListen<LogicSer.ReqLotteryPick, LogicSer.ResLotteryPick>(LogicSer.MsgId.LotteryPick,
                delegate (LogicSer.ReqLotteryPick req) {
                    req.PickType = LogicSer.PickType.DiamondTenPick;
                    req.UseItem = true;
                },
                delegate (LogicSer.ResLotteryPick res) {
                });
            });
        });
    }
}
