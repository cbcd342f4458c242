/*
 * Keeps the client's copy of the player's server data in static fields: mail, storage, account
 * info, equipment slots, and the gold and diamond counters. SetRoleData must run first, since most
 * methods read roleInfo without a null check. Incoming item changes flow through ReadItemChange
 * into AddItemToPackage and TakeItemFromPackage. These send experience to AddExp, gold and
 * diamonds to their counters, and other items into the package list. Setting either counter or
 * finishing AddExp refreshes the top UI bar, and the gold and experience paths also track a
 * per-minute rate shown there.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LogicSer;
using UnityEngine;
using UnityEngine.Events;
using EventCenter;
using PlanTable;
using Item = LogicSer.Item;

public class ServerData
{
    public static List<Mail> mailBox = new List<Mail>();

    /// <summary>
    /// Returns true as soon as any mail either still has its reward to take or is unread. An empty
    /// mailbox gives false.
    /// </summary>
    public static bool HaveNotTakeMail()
    {
        foreach (var itm in mailBox)
        {
            if (!itm.TakeReward)
            {
                return true;
            }

            if (!itm.Read)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Linear search by mail id that returns the first match, or null.
    /// </summary>
    public static Mail FindMail(string uid)
    {
        foreach (var itm in mailBox)
        {
            if (itm.MailId == uid)
            {
                return itm;
            }
        }

        return null;
    }

    /// <summary>
    /// Removes only the first mail with the id. Returning right after Remove ends the loop before
    /// the changed list is enumerated again.
    /// </summary>
    public static void DeleteMail(string uid)
    {
        foreach (var itm in mailBox)
        {
            if (itm.MailId == uid)
            {
                mailBox.Remove(itm);
                return;
            }
        }
    }

    /// <summary>
    /// Storage is kept apart from the package in roleInfo; entries arrive here through
    /// SetStorageData and InsertToStorage.
    /// </summary>
    private static List<Item> storage = new List<Item>();

    public enum DataType
    {
        RoleData,
        PackageData,
        HeroData
    }

    /// <summary>
    /// Item ids for coins (counted in goldCnt), for the id whose count goes to diamondCnt, and for
    /// experience (sent to AddExp).
    /// </summary>
    public static int gameCoinId = 1;
    public static int gameGoldId = 2;
    public static int gameExpId = 3;

    /// <summary>
    /// Appends without merging, so calling it twice with the same array stores every entry twice.
    /// </summary>
    public static void SetStorageData(Item[] list)
    {
        storage.AddRange(list);
    }

    public static List<Item> GetStorage()
    {
        return storage;
    }

    /// <summary>
    /// Returns false when no account has been set yet.
    /// </summary>
    public static bool IsMonthCard()
    {
        if (roleInfo == null)
        {
            return false;
        }

        return roleInfo.MonthCardUser;
    }
 
    /// <summary>
    /// Asks for confirmation before quitting, and the message adds the remaining offline battle
    /// time. Month-card holders get a different text. Application.Quit runs only from the confirm
    /// callback.
    /// </summary>
    public static void QuitGame()
    {
        TipsManager.GetInstance().Confirm(
            "大侠真的不再玩会儿了嘛?\n" +
            (IsMonthCard()
                ? "您是月卡用户享受挂机奖励四倍领取的权益,当前离线战斗时长剩余:" + Utils.GetDay(roleInfo.OfflineTimeSec) + "秒"
                : $"当前离线战斗时长剩余:{roleInfo?.OfflineTimeSec ?? 0}秒"), () => { Application.Quit(); }, null);
    }

    /// <summary>
    /// Items whose type ranks above ItemTypeDrug stack: the count is added to the first stored
    /// entry with the same ItemId. Any other item, or a stackable one with no match, is appended as
    /// a new entry.
    /// </summary>
    public static void InsertToStorage(Item thing)
    {
        foreach (var itm in storage)
        {
            if (itm.ItemType > EquipType.ItemTypeDrug && itm.ItemId == thing.ItemId)
            {
                itm.Count += thing.Count;
                return;
            }
        }

        storage.Add(thing);
    }

    /// <summary>
    /// Removes at most one entry, the first whose ItemUUID matches. It is collected first and
    /// removed after the loop, so the list is not changed while it is enumerated.
    /// </summary>
    public static void DelFromStorage(Item p)
    {
        List<Item> delItems = new List<Item>();
        foreach (var itm in storage)
        {
            if (p.ItemUUID == itm.ItemUUID)
            {
                delItems.Add(itm);
                break;
            }
        }

        foreach (var itm in delItems)
        {
            storage.Remove(itm);
        }
    }

    private static AccountInfo roleInfo;
    public static ResEquipCollectionInfo ResEquipCollectionInfo;

    /// <summary>
    /// Replaces the account, then takes the coin and diamond entries out of the package and turns
    /// them into goldCnt and diamondCnt. Example: a package holding coins 500 and diamonds 20 ends
    /// with goldCnt 500, diamondCnt 20, and neither entry in the list. The scan stops after two
    /// matched entries, whichever ids they carry.
    /// </summary>
    public static void SetRoleData(AccountInfo info)
    {
        roleInfo = info;
        List<Item> payCoins = new List<Item>();
        int delCount = 0;
        // The counters are reset before summing so a repeated call does not add to the previous
        // account's counts; each set also refreshes the top bar.
        goldCnt = 0;
        diamondCnt = 0;
        foreach (var itm in info.Package.Items)
        {
            if (itm.ItemId == gameCoinId)
            {
                goldCnt += itm.Count;
                payCoins.Add(itm);
                delCount++;
            }
            else if (itm.ItemId == gameGoldId)
            {
                diamondCnt += itm.Count;
                payCoins.Add(itm);
                delCount++;
            }

            if (delCount >= 2)
            {
                break;
            }
        }

        // Removal happens after the scan because removing inside the foreach would break the
        // enumeration.
        foreach (var itm in payCoins)
        {
            info.Package.Items.Remove(itm);
        }

        UIManager.GetUI<TopUI>(UIManager.UIType.TopUI).FlashTopStateBar();
    }

    public static AccountInfo GetRoleData()
    {
        return roleInfo;
    }

    /// <summary>
    /// Clears the item in the slot with the same Index but keeps the slot. Nothing happens when no
    /// slot matches.
    /// </summary>
    public static void TakeOffEquip(Equip equip)
    {
        foreach (var itm in roleInfo.Equip)
        {
            if (itm.Index == equip.Index)
            {
                itm.Item = null;
                return;
            }
        }
    }

    /// <summary>
    /// Puts the item into the slot with the same Index, or appends the given slot when none
    /// matches.
    /// </summary>
    public static void SetEquip(Equip equip)
    {
        foreach (var itm in roleInfo.Equip)
        {
            if (itm.Index == equip.Index)
            {
                itm.Item = equip.Item;
                return;
            }
        }

        roleInfo.Equip.Add(equip);
    }

    /// <summary>
    /// Returns 0 when no account has been set, as GetRoleLv does.
    /// </summary>
    public static long GetRoleUid()
    {
        if (roleInfo == null)
        {
            return 0;
        }

        return roleInfo.UUID;
    }

    public static long GetRoleLv()
    {
        if (roleInfo == null)
        {
            return 0;
        }

        return roleInfo.Level;
    }

    /// <summary>
    /// Reads the map id on the account, as SetMap writes it, so both need SetRoleData to have run.
    /// </summary>
    public static int CurMap()
    {
        return roleInfo.MapId;
    }

    public static void SetMap(int m)
    {
        roleInfo.MapId = m;
    }

    /// <summary>
    /// Returns null when no account is set; otherwise returns a possibly empty list of every
    /// package entry with the id.
    /// </summary>
    public static List<Item> GetItemByItemId(int itemId)
    {
        if (roleInfo == null)
        {
            return null;
        }

        List<Item> ret = new List<Item>();
        foreach (var itm in roleInfo.Package.Items)
        {
            if (itm.ItemId == itemId)
            {
                ret.Add(itm);
            }
        }

        return ret;
    }

    /// <summary>
    /// Splits a server change list by ChangeType and applies all additions before removals. Entries
    /// of any other change type are ignored. DrugChange fires once if any entry is a drug, whatever
    /// its change type.
    /// </summary>
    public static void ReadItemChange(IEnumerable<Item> list)
    {
        List<Item> add = new List<Item>();
        List<Item> del = new List<Item>();
        bool haveDrug = false;
        foreach (var itm in list)
        {
            if (itm.ItemType == EquipType.ItemTypeDrug)
            {
                haveDrug = true;
            }

            if (itm.ChangeType == ChangeType.Add)
            {
                add.Add(itm);
            }
            else if (itm.ChangeType == ChangeType.Del)
            {
                del.Add(itm);
            }
        }

        AddItemToPackage(add);
        TakeItemFromPackage(del.ToArray());
        if (haveDrug)
        {
            EM.Singleton.Invoke(EventCenter.EType.DrugChange, null);
        }
    }

    /// <summary>
    /// Backing field for goldCnt. The property setter also refreshes the top bar, so every += or -=
    /// triggers a redraw.
    /// </summary>
    private static long gold_;

    public static long goldCnt
    {
        set
        {
            gold_ = value;
            UIManager.GetUI<TopUI>(UIManager.UIType.TopUI).FlashTopStateBar();
        }

        get { return gold_; }
    }

    private static long diamond_;

    public static long diamondCnt
    {
        set
        {
            diamond_ = value;
            UIManager.GetUI<TopUI>(UIManager.UIType.TopUI).FlashTopStateBar();
        }

        get { return diamond_; }
    }

    /// <summary>
    /// Gold gained since the first gold pickup, and the time in seconds of that pickup; together
    /// they give the per-minute gold rate. A goldTime of 0 means no pickup has happened yet.
    /// </summary>
    private static long goldAdd;
    private static long goldTime;

    /// <summary>
    /// Sends each added item by id and type. Experience goes to AddExp and coins and diamonds go to
    /// their counters. Other stackable types merge by ItemId into the package, and the rest are
    /// appended as new entries.
    /// </summary>
    public static void AddItemToPackage(IEnumerable<Item> item)
    {
        Package package = roleInfo.Package;
        foreach (var itm in item)
        {
            if (itm.ItemId ==  gameExpId)
            {
                AddExp(itm.Count);
            }
            else if (itm.ItemType > EquipType.ItemTypeDrug) //金币和钻石
            {
                if (itm.ItemId == gameCoinId)
                {
                    AudioSource source = UIManager.GetInstance().GetComponent<AudioSource>();
                    // The clip loads through a callback and plays on the UI manager's AudioSource,
                    // replacing the clip it held.
                    ResourcesLoader.Load<AudioClip>("sound/gold", (AudioClip a) =>
                    {
                        source.clip = a;
                        source.playOnAwake = false;
                        source.loop = false;
                        source.Play();
                    }, true);
                    goldCnt += itm.Count;
                    goldAdd += itm.Count;
                    TopUI ui = UIManager.GetUI<TopUI>(UIManager.UIType.TopUI);
                    // The first pickup only starts the clock and shows a rate of 0.
                    if (goldTime == 0)
                    {
                        goldTime = Utils.CurTimeOfSeconds();
                        ui.SetGoldRateVal(0);
                    }
                    else
                    {
                        long passTime = Utils.CurTimeOfSeconds() - goldTime;
                        // The rate is shown only after 30 seconds, in gold per minute. Example:
                        // 600 gold over 120 seconds gives 600 * 60 / 120 = 300.
                        if (passTime > 30)
                        {
                            ui.SetGoldRateVal((float)(goldAdd * 60.0 / passTime));
                        }
                    }
                }
                else if (itm.ItemId == gameGoldId)
                {
                    diamondCnt += itm.Count;
                }
                else
                {
                    bool find = false;
                    foreach (var oldSaveItm in package.Items)
                    {
                        if (oldSaveItm.ItemId == itm.ItemId)
                        {
                            oldSaveItm.Count += itm.Count;
                            find = true;
                            break;
                        }
                    }

                    if (!find)
                    {
                        package.Items.Add(itm);
                    }
                }
            }
            else //其他物品
            {
                package.Items.Add(itm);
            }
        }

        // Warns, without refusing the add, once the package holds 290 or more entries. Entries are
        // counted, not item totals.
        if (roleInfo.Package.Items.Count >= 290)
        {
            ExtentOfTips.Fly("您的背包将满，将无法获取物品，请及时清理");
        }
    }

    /// <summary>
    /// The same rate tracking as for gold, applied to experience.
    /// </summary>
    private static long expAdd;
    private static long firstExpTime;

    public static void AddExp(long exp)
    {
        expAdd += exp;
        TopUI ui = UIManager.GetUI<TopUI>(UIManager.UIType.TopUI);
        bool levelUp = false;
        if (firstExpTime == 0)
        {
            firstExpTime = Utils.CurTimeOfSeconds();
            ui.SetExpRateVal(0);
        }
        else
        {
            long passTime = Utils.CurTimeOfSeconds() - firstExpTime;
            if (passTime > 30)
            {
                ui.SetExpRateVal((float)(expAdd * 60.0 / passTime));
            }
        }

        roleInfo.CurExp += exp;

        // Each pass pays the current level's upNeed out of CurExp and raises the level, so one
        // large gain can cross several levels. Example: level 5 with upNeed 100 and CurExp 80,
        // gaining 50, gives 130. That becomes 30 at level 6, provided level 6 is configured and
        // its upNeed exceeds 30.
        while (roleInfo.CurExp >= extendOfConfig.GetConfigById<LvCnf>(roleInfo.Level).upNeed)
        {
            // At the top configured level the loop exits without subtracting, sound or LevelUp, so
            // CurExp can stay above upNeed.
            if (extendOfConfig.GetConfigById<LvCnf>(roleInfo.Level + 1) == null)
            {
                break;
            }
            AudioSource source = UIManager.GetInstance().GetComponent<AudioSource>();
            ResourcesLoader.Load<AudioClip>("sound/lvup", (AudioClip a) =>
            {
                source.clip = a;
                source.playOnAwake = false;
                source.loop = false;
                source.Play();
            }, true);
            levelUp = true;

            roleInfo.CurExp -= extendOfConfig.GetConfigById<LvCnf>(roleInfo.Level).upNeed;
            roleInfo.Level++;
        }

        // LevelUp fires once per call, however many levels were gained.
        if (levelUp)
        {
            EM.Singleton.Invoke(EventCenter.EType.LevelUp, null);
        }

        UIManager.GetUI<TopUI>(UIManager.UIType.TopUI).FlashTopStateBar();
    }

    /// <summary>
    /// Matches by configured item name and returns the first package entry whose config has that
    /// name, or null. Entries without a config are skipped.
    /// </summary>
    public static Item GetItemByName(string name)
    {
        Package package = roleInfo.Package;
        ConfigManager manager = ConfigManager.GetInstance();
        foreach (var itm in package.Items)
        {
            PlanTable.Item cnf = manager.GetConfigById<PlanTable.Item>(itm.ItemId);
            if (cnf != null && cnf.Name == name)
            {
                return itm;
            }
        }

        return null;
    }

    /// <summary>
    /// Sums the counts of every entry with the id, so stacks split across entries are counted
    /// together.
    /// </summary>
    public static bool CheckItemEnough(int itemId, int count)
    {
        Package package = roleInfo.Package;
        long curCount = 0;
        foreach (var itm in package.Items)
        {
            if (itm.ItemId == itemId)
            {
                curCount += itm.Count;
            }
        }

        return curCount >= count;
    }

    /// <summary>
    /// Returns false when no item config has the name.
    /// </summary>
    public static bool CheckItemEnough(string name, int count)
    {
        var cnf = ConfigManager.GetInstance().GetItemCnfByName(name);
        if (cnf == null)
        {
            return false;
        }

        return CheckItemEnough(cnf.Id, count);
    }

    /// <summary>
    /// Checks only the single entry with that ItemUUID, and returns false when none is found.
    /// </summary>
    public static bool CheckItemEnough(long uid, int count)
    {
        Package package = roleInfo.Package;
        foreach (var itm in package.Items)
        {
            if (itm.ItemUUID == uid)
            {
                return itm.Count >= count;
            }
        }

        return false;
    }

    /// <summary>
    /// Copies the sequence into an array to reach the params overload.
    /// </summary>
    public static void TakeItemFromPackage(IEnumerable<Item> list)
    {
        TakeItemFromPackage(list.ToArray());
    }

    /// <summary>
    /// Coins and diamonds lower their counters. Other stackable types lower the first entry with
    /// the same ItemId and drop it at zero or below. The rest are removed by ItemUUID.
    /// </summary>
    public static void TakeItemFromPackage(params Item[] list)
    {
        Package package = roleInfo.Package;
        foreach (var itm in list)
        {
            if (itm.ItemType > EquipType.ItemTypeDrug) //金币和钻石
            {
                if (itm.ItemId == gameCoinId)
                {
                    goldCnt -= itm.Count;
                    AudioSource source = UIManager.GetInstance().GetComponent<AudioSource>();
                    ResourcesLoader.Load<AudioClip>("sound/gold", (AudioClip a) =>
                    {
                        source.clip = a;
                        source.playOnAwake = false;
                        source.loop = false;
                        source.Play();
                    }, true);
                    // Gold and diamonds are counters, not package entries: go on with the next item.
                    continue;
                }

                if (itm.ItemId == gameGoldId)
                {
                    diamondCnt -= itm.Count;
                    continue;
                }

                foreach (var oldSaveItm in package.Items)
                {
                    if (oldSaveItm.ItemId == itm.ItemId)
                    {
                        oldSaveItm.Count -= itm.Count;
                        // The entry is removed and the break ends the loop at once, so the changed
                        // list is not enumerated again.
                        if (oldSaveItm.Count <= 0)
                        {
                            package.Items.Remove(oldSaveItm);
                        }

                        break;
                    }
                }
            }
            else //其他物品
            {
                foreach (var oldSaveItm in package.Items)
                {
                    if (oldSaveItm.ItemUUID == itm.ItemUUID)
                    {
                        package.Items.Remove(oldSaveItm);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the slots, not the items, whose equipped item has the type; empty slots are skipped.
    /// </summary>
    public static Equip[] FindEquipByType(EquipType tp)
    {
        List<Equip> ret = new List<Equip>();
        foreach (var itm in roleInfo.Equip)
        {
            if (itm.Item != null && itm.Item.ItemType == tp)
            {
                ret.Add(itm);
            }
        }

        return ret.ToArray();
    }
}
