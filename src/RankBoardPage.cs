/*
 * Shows a leaderboard panel with three tabs, and each tab asks the server for a ranking and fills
 * a reused list of RankSlot rows. Awake caches the list container and wires the close button.
 * Start wires the level, combat-power and gold tabs, which send a RanKlist request with RankType
 * 0, 1 or 2 and register a reply handler that calls show with that tab's label prefix. Start also
 * sends the level request once on its own, so the board opens on the level ranking. show clears
 * the container and hands each RankBean to a RankSlot together with its zero-based position.
 */
using System.Linq;
using Unity.Scripts.Service;
using UnityEngine;
using UnityEngine.UI;

public class Rank : MonoBehaviour
{
    private Transform content;
    void Awake()
    {
        // show writes into this container, so it is resolved here, before Start can send any
        // request.
        content = transform.Find("page/list/view/Content");
        Utils.ButtonEvent(transform.Find("page/close"), () =>
        {
            gameObject.SetActive(false);
        });
    }
    void Start()
    {
        var btnGroup = transform.Find("page").Find("btnGroup");
        Utils.ButtonEvent(btnGroup.Find("lvBtn"), () =>
        {
            var socket = LogicService.GetInstance().net;
            socket.SendDataToServer<LogicSer.ReqRanKList>(LogicSer.MsgId.RanKlist, (req) =>
            {
                // RankType 0 is the level ranking, and its reply handlers are the only ones that
                // pass lv as true to show.
                req.RankType = 0;
            }, false);
            socket.RegistFunc<LogicSer.ResRanKList>(LogicSer.MsgId.RanKlist, (res) =>
            {
                show(res.RankList.ToArray(), "等级:", true);
            });
        });
        Utils.ButtonEvent(btnGroup.Find("atkBtn"), () =>
        {
            var socket = LogicService.GetInstance().net;
            socket.SendDataToServer<LogicSer.ReqRanKList>(LogicSer.MsgId.RanKlist, (req) =>
            {
                req.RankType = 1;
            }, false);
            socket.RegistFunc<LogicSer.ResRanKList>(LogicSer.MsgId.RanKlist, (res) =>
            {

                show(res.RankList.ToArray(), "战斗力:");
            });

        });
        Utils.ButtonEvent(btnGroup.Find("goldBtn"), () =>
        {
            var socket = LogicService.GetInstance().net;
            socket.SendDataToServer<LogicSer.ReqRanKList>(LogicSer.MsgId.RanKlist, (req) =>
            {
                req.RankType = 2;
            }, false);
            socket.RegistFunc<LogicSer.ResRanKList>(LogicSer.MsgId.RanKlist, (res) =>
            {
                show(res.RankList.ToArray(), "金币总数:");

            });
        });
        {
            // This is the same level request as the lvBtn handler, issued once in Start so the
            // list is filled before any tab is pressed.
            var socket = LogicService.GetInstance().net;
            socket.SendDataToServer<LogicSer.ReqRanKList>(LogicSer.MsgId.RanKlist, (req) =>
            {
                req.RankType = 0;
            }, false);
            socket.RegistFunc<LogicSer.ResRanKList>(LogicSer.MsgId.RanKlist, (res) =>
            {
                show(res.RankList.ToArray(), "等级:",true);
            });
        }
    }
    void show(LogicSer.RankBean[] list,string prefix,bool lv = false)
    {

        // Existing rows are deactivated rather than destroyed so ReloadViewListWithOldChild can
        // reuse them; index counts the rows filled so far.
        content.CloseAllChild(false);
        int index = 0;
        for (int i = 0; i < list.Length; i++)
        {
            content.ReloadViewListWithOldChild(ref index, (child) =>
            {
                var bean = list[i];
                if(lv)
                {
                    // In level mode only, the value is divided by 100 before the slot is shown.
                    bean.Val = bean.Val / 100;
                }
                // i is the zero-based position, and RankSlot turns it into the 1-based rank label.
                child.GetComponent<RankSlot>().Show(list[i], i, prefix);
                child.gameObject.SetActive(true);
            });
        }
    }
}
public class RankSlot : MonoBehaviour
{
    private Text roleName;
    private Text roleVal;
    private Text rankIndex;
    private Image bg;
    /// <summary>
    /// Makes load look up the child references only on the first Show; later calls return at once.
    /// </summary>
    private bool loaded = false;
    void load()
    {
        if (loaded)
            return;
        loaded = true;
        roleName = transform.Find<Text>("name");
        roleVal = transform.Find<Text>("val");
        rankIndex = transform.Find<Text>("rank");
        bg = GetComponent<Image>();
    }
    public void Show(LogicSer.RankBean bean, int index,string prefix)
    {
        load();
        roleName.text = bean.Name;
        roleVal.text = prefix + Utils.NumShow(bean.Val);
        // Ranks 1 to 3 (index 0 to 2) keep the label's own color, and from rank 4 on the number is
        // colored white.
        rankIndex.text = index >= 3 ? (index + 1).ToString().ColorText("white") : (index + 1).ToString();
        // Indexes 0, 1 and 2 get their own background, while index 3 and every later row share
        // sprite 3, so index 7 loads common/rankbg/3.
        if (index == 0)
        {
            bg.sprite = ResourcesLoader.Load<Sprite>("common/rankbg/0");
        }else if(index == 1)
        {
            bg.sprite = ResourcesLoader.Load<Sprite>("common/rankbg/1");
        }
        else
        if (index == 2)
        {
            bg.sprite = ResourcesLoader.Load<Sprite>("common/rankbg/2");
        }
        else if (index == 3)
        {
            bg.sprite = ResourcesLoader.Load<Sprite>("common/rankbg/3");
        }
        else
        {
            bg.sprite = ResourcesLoader.Load<Sprite>("common/rankbg/3");
        }
    }
}
