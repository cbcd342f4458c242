/*
 * Builds the town's tab bar each time the page is enabled, reading the GameTown config for
 * curTown, which must be set beforehand. Tabs reuse children of the button list in order, and each
 * toggle shows or hides its page under contentView; the first tab is switched on at the end.
 */
using Google.Protobuf.Collections;
using LogicSer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Town screen whose tab buttons depend on the GameTown config for curTown; the post station and
/// shop tabs are always built, storage and blacksmith only when the config allows them, then trade.
/// </summary>
public class TownPage : MonoBehaviour
{
    public int curTown;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken TownPage.
    /// </summary>
    public static TownPage instance;
    /// <summary>
    /// Trade view instance, created once and reused on later enables.
    /// </summary>
    private Transform trade;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        var townCnf = extendOfConfig.GetConfigById<PlanTable.GameTown>(curTown);
        if (townCnf == null)
        {
            // Without a config the tab bar and pages are left as they were.
            return;
        }
        //获取页
        var btnList = transform.Find("btnGroup/Viewport/Content");
        var pageList = transform.Find("contentView");
        //加载按钮
        var index = 0;
        Toggle first = null;
        Utils.CloseAllChild(btnList, false);
        // These pages start hidden and are shown only when their toggle turns on; the trade view is
        // loaded into contentView the first time.
        pageList.Find("strength").gameObject.SetActive(false);
        pageList.Find("storagePage").gameObject.SetActive(false);
        pageList.Find("shopList").gameObject.SetActive(false);
        if (trade == null)
        {
            trade = Instantiate(ResourcesLoader.LoadPrefab("trade/trade"), pageList);
        }
        trade.gameObject.SetActive(false);

        Utils.ReloadViewListWithOldChild(btnList, ref index, (child) =>
        {
            Utils.Find<Text>(child, "Text").text = "驿站";
            var tog = child.GetComponent<Toggle>();
            // Children are reused on every enable, so old listeners are removed first to keep one
            // handler per toggle.
            tog.onValueChanged.RemoveAllListeners();
            tog.onValueChanged.AddListener((val) =>
            {
                pageList.Find("MailBoxPage").gameObject.SetActive(val);
            });
            // Remembered so this tab can be switched on once all tabs exist.
            first = tog;
        });

        Utils.ReloadViewListWithOldChild(btnList, ref index, (child) =>
        {
            Utils.Find<Text>(child, "Text").text = "商店";
            var tog = child.GetComponent<Toggle>();
            tog.onValueChanged.RemoveAllListeners();
            tog.onValueChanged.AddListener((val) =>
            {
                pageList.Find("shopList").gameObject.SetActive(val);
            });
        });

        if (townCnf.Storage)
        {
            Utils.ReloadViewListWithOldChild(btnList, ref index, (child) =>
            {
                Utils.Find<Text>(child, "Text").text = "仓库";
                var tog = child.GetComponent<Toggle>();
                tog.onValueChanged.RemoveAllListeners();
                tog.onValueChanged.AddListener((val) =>
                {
                    pageList.Find("storagePage").gameObject.SetActive(val);
                });
            });
        }

        if (townCnf.CanStrength)
        {
            Utils.ReloadViewListWithOldChild(btnList, ref index, (child) =>
            {
                Utils.Find<Text>(child, "Text").text = "铁匠铺";
                var tog = child.GetComponent<Toggle>();
                tog.onValueChanged.RemoveAllListeners();
                tog.onValueChanged.AddListener((val) =>
                {
                    pageList.Find("strength").gameObject.SetActive(val);
                });
            });
        }

        Utils.ReloadViewListWithOldChild(btnList, ref index, (child) =>
        {
            Utils.Find<Text>(child, "Text").text = "交易";
            var tog = child.GetComponent<Toggle>();
            tog.onValueChanged.RemoveAllListeners();
            tog.onValueChanged.AddListener((val) =>
            {
                // The trade toggle uses the cached instance rather than a lookup under
                // contentView.
                trade.gameObject.SetActive(val);
            });
        });

        if (first != null)
        {
            // Unity's Toggle raises onValueChanged only when the value changes, so a toggle that
            // is already on triggers no handler here.
            first.isOn = true;
        }
    }
}
