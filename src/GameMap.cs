/*
 * Builds the map page's two lists from config tables: outdoor maps, which the player can pick as
 * the idle map after a server call, and towns, which open the town page. Both lists are rebuilt
 * when the page wakes and each time it is enabled. Lock state comes from the role's unlocked map
 * and role level in ServerData. Town entries subscribe to mail state changes to refresh their red
 * dots, and those handlers are kept in a list so OnDestroy can unsubscribe them.
 */
using LogicSer;
using PlanTable;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMap : MonoBehaviour
{
    Transform jiaoquContent;
    Transform mainTownContent;

    /// <summary>
    /// The "on" marker of the current map's entry, kept so a later map change can hide it before
    /// showing the new one.
    /// </summary>
    GameObject lastMapOn;
    // The towns' mail listeners, removed when the page is destroyed.
    List<Action<EventCenter.EventArgs>> mailListeners = new List<Action<EventCenter.EventArgs>>();
    void Awake()
    {
        jiaoquContent = transform.Find("mapPage/outSide/view/Content");
        mainTownContent = transform.Find("mapPage/mainTown/view/Content");
        // The coroutine runs on the UIManager, so it keeps going even if this page's own object is
        // deactivated while the list is still filling.
        UIManager.GetInstance().StartCoroutine(loadAll());

        // The town page's back button returns to the map page.
        Utils.ButtonEvent(transform.Find("town/back"), () =>
        {
            transform.Find("town").gameObject.SetActive(false);
            transform.Find("mapPage").gameObject.SetActive(true);
        });

        loadMainTown();
    }

    void loadMainTown()
    {
        List<PlanTable.GameTown> list = ConfigManager.GetInstance().GetConfigList<PlanTable.GameTown>();
        // Passed by ref so the helper can move on to the next child on each iteration.
        int view = 0;

        // Read once for the initial dot; the listener below reads it again whenever the mail state
        // changes.
        bool hasMail = ServerData.HaveNotTakeMail();
        foreach (var cnf in list)
        {
            Utils.ReloadViewListWithOldChild(mainTownContent, ref view, delegate (Transform child)
            {
                Extend.SetRedDotOff(child);

                // Towns above the role's level are locked and get no mail listener.
                if (cnf.level > ServerData.GetRoleLv())
                {
                    Extend.SetOnLock(child);
                }
                else
                {
                    if (hasMail)
                    {
                        Extend.SetOnRedDot(child);
                    }
                    else
                    {
                        Extend.SetRedDotOff(child);
                    }
                    Action<EventCenter.EventArgs> onMail = (EventCenter.EventArgs _) =>
                    {
                        if (ServerData.HaveNotTakeMail())
                        {
                            Extend.SetOnRedDot(child);
                        }
                        else
                        {
                            Extend.SetRedDotOff(child);
                        }
                    };
                    // Kept so OnDestroy can remove it; otherwise the event center would go on
                    // holding the delegate and the child it captures.
                    mailListeners.Add(onMail);
                    EventCenter.EM.Singleton.Add(EventCenter.EType.Mail_StateChanged, onMail);
                    Extend.SetLockOff(child);
                }

                Utils.Find<Text>(child, "name").text = cnf.Name;
                Utils.ButtonEvent(child, () =>
                {
                    // The level is checked again at click time, so a role that has levelled since
                    // the list was built can still enter.
                    if (cnf.level > ServerData.GetRoleLv())
                    {
                        ExtentOfTips.Fly(string.Format("等级不足 {0}", cnf.level));
                        return;
                    }
                    // Sets the chosen town id on the town page, then swaps the town page in for
                    // the map page.
                    transform.Find("town").GetComponent<TownPage>().curTown = cnf.Id;
                    transform.Find("town").gameObject.SetActive(true);
                    transform.Find("mapPage").gameObject.SetActive(false);
                });
            });
        }
    }
    void OnDestroy()
    {
        foreach (var onMail in mailListeners)
            EventCenter.EM.Singleton.Remove(EventCenter.EType.Mail_StateChanged, onMail);
    }
    IEnumerator loadAll()
    {
        List<PlanTable.MapInfo> list = ConfigManager.GetInstance().GetConfigList<PlanTable.MapInfo>();

        // Child 0 is taken as the template before the children are closed, so it is at hand for
        // every entry.
        Transform prefab = jiaoquContent.GetChild(0);

        int index = 0;
        yield return null;
        Utils.CloseAllChild(jiaoquContent);
        foreach (var cnf in list)
        {
            Utils.ReloadViewListWithOldChild(jiaoquContent, ref index, prefab, (Transform child) =>
            {
                // A map is open up to one past the last unlocked map. With UnlockMap 3, ids up to
                // 4 are open and id 5 is locked; the click handler repeats the same check against
                // current data.
                if (ServerData.GetRoleData().UnlockMap + 1 < cnf.Id)
                {
                    Extend.SetOnLock(child);
                }
                else
                {
                    Extend.SetLockOff(child);
                }

                // Only the entry matching the current map shows its marker and is remembered in
                // lastMapOn.
                if (cnf.Id == ServerData.CurMap())
                {
                    lastMapOn = child.Find("on").gameObject;
                    lastMapOn.SetActive(true);
                }
                else
                {
                    child.Find("on").gameObject.SetActive(false);
                }

                Utils.Find<Text>(child, "name").text = cnf.MapName;


                Utils.ButtonEvent(child, () =>
                {
                    if (ServerData.GetRoleData().UnlockMap + 1 < cnf.Id)
                    {
                        ExtentOfTips.Fly("需要击败上一关BOSS");
                        return;
                    }

                    // Picking the map already in use does nothing.
                    if (ServerData.CurMap() == cnf.Id)
                    {
                        return;
                    }
                    ExtentOfTips.Confirm("确定切换挂机地图至" + cnf.MapName + "吗", () =>
                    {
                        LogicService.GetInstance().ChangeMap((LogicSer.ReqChangeMap req) =>
                        {
                            req.MapId = cnf.Id;

                        }, (LogicSer.ResChangeMap res) =>
                        {
                            // Runs only after the server answers: it records the new map, moves
                            // the marker from the previous entry to this one, switches the bottom
                            // bar to the battle tab and clears the main battle's monsters.
                            ServerData.SetMap(cnf.Id);
                            lastMapOn?.SetActive(false);
                            lastMapOn = child.Find("on").gameObject;
                            lastMapOn.SetActive(true);
                            Utils.Find<Toggle>(UIManager.GetInstance().btnGroup, "battleBtn").isOn = true;
                            BattleAreaManager.GetBattle(LogicSer.BattleType.MainBattle).ClearAllMon();
                        });
                    }, null);
                });
            });
            // Yields once per map, so the list fills over several frames instead of all in one.
            yield return 0;
        }

        yield return null;
    }

    /// <summary>
    /// Rebuilds both lists whenever the page is shown, so lock states, the current-map marker and
    /// red dots follow the latest server data.
    /// </summary>
    void OnEnable()
    {
        UIManager.GetInstance().StartCoroutine(loadAll());

        loadMainTown();
    }
}
