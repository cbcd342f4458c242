/*
 * Runs one battle panel on a fixed 8x8 grid and turns server battle messages into role movement,
 * damage numbers, skill effects, loot pop-ups and revive prompts. The network handlers are
 * registered once, in a static block, and file each BattleDataNotify or RecoverNotify into the
 * queue of the panel whose BattleType matches; FixedUpdate on that panel then takes one message
 * per fixed step. Roles are kept in RoleMap by uid, and every lookup for damage, movement or death
 * goes through it. Roles, damage texts, fly images and effect images come from per-panel queues
 * and go back to them, and recyclePool is the parent for anything idle.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using Game;
using DG.Tweening;
using UnityEngine.UI;
using LogicSer;
using Random = UnityEngine.Random;

/// <summary>
/// Awake must run before any message is read, because it sets the grid geometry, the child
/// references and the queue registration.
/// </summary>
public class BattleInstance : MonoBehaviour
{
    private static int gridColumns = 8;
    private static int gridRows = 8;

    public bool canPk;
    public bool mute;
    private Transform recyclePool;
    private Transform textLayOut;
    private Transform rolePool;
    private Text dropTextPrefab;
    /// <summary>
    /// Shared by every panel, so the two notify handlers in Awake are registered by the first panel
    /// to wake and never again.
    /// </summary>
    private static bool once;

    /// <summary>
    /// Idle objects waiting for reuse. Each Get method takes one from its queue when it can and
    /// builds a new one only when the queue is empty.
    /// </summary>
    Queue<Role> RolePool = new Queue<Role>();
    Queue<Text> DmgTextGroup = new Queue<Text>();
    Queue<Transform> FlyPool = new Queue<Transform>();
    Queue<Transform> EffectPool = new Queue<Transform>();

    /// <summary>
    /// Only reparents the role and queues it. It does not deactivate or reset it, so
    /// GetFromRolePool hands it back in whatever state it was released in.
    /// </summary>
    public void PutInRolePool(Role obj)
    {
        obj.transform.SetParent(recyclePool);
        RolePool.Enqueue(obj);
    }

    /// <summary>
    /// New effect images get a SrcAnimator when they are built. Pooled ones keep the component they
    /// already have, so every image from this pool can be driven by the Skill*Effect methods.
    /// </summary>
    public Transform getEffectImg()
    {
        if (EffectPool.Count > 0)
        {
            var node = EffectPool.Dequeue();
            node.SetParent(transform);
            return node;
        }
        else
        {
            var img = Instantiate(ResourcesLoader.LoadPrefab("fly"), transform);
            img.gameObject.AddComponent<SrcAnimator>();
            return img;
        }
    }

    public void putInEffectPool(Transform node)
    {
        node.SetParent(recyclePool);
        EffectPool.Enqueue(node);
    }


    /// <summary>
    /// Fly images are parented to the UIManager root rather than this panel, so a loot icon can
    /// travel to the role button outside the panel.
    /// </summary>
    public Transform getFlyImg()
    {
        if (FlyPool.Count > 0)
        {
            var node = FlyPool.Dequeue();
            node.SetParent(UIManager.GetInstance().transform);
            return node;
        }
        else
        {
            return Instantiate(ResourcesLoader.LoadPrefab("fly"), UIManager.GetInstance().transform);
        }
    }

    public void putInFlyPool(Transform node)
    {
        node.SetParent(recyclePool);
        FlyPool.Enqueue(node);
    }



    /// <summary>
    /// Maps each BattleType to the message queue of the panel that registered it. Awake fills it
    /// with Dictionary.Add, so a second panel registered with the same tp makes Add throw.
    /// </summary>
    private static Dictionary<LogicSer.BattleType, Queue<object>> MsgData = new Dictionary<LogicSer.BattleType, Queue<object>>();
    
    /// <summary>
    /// Taken roles are placed under the rolePool child. GetPositionByXY gives local positions that
    /// are read in that space.
    /// </summary>
    public Role GetFromRolePool()
    {
        if (RolePool.Count > 0)
        {
            var node = RolePool.Dequeue();
            node.transform.SetParent(rolePool);
            return node;
        }
        else
        {
            var prefab = ResourcesLoader.LoadPrefab("battle/role");
            var obj = Instantiate(prefab, rolePool);
            return obj.GetComponent<Role>();
        }
    }

    public void PutHitText(Text text)
    {
        text.transform.SetParent(recyclePool);
        DmgTextGroup.Enqueue(text);
    }

    /// <summary>
    /// Damage texts from this pool are parented to the panel itself. PutHitText moves them back
    /// under recyclePool.
    /// </summary>
    public Text GetHitText()
    {
        if (DmgTextGroup.Count > 0)
        {
            var node = DmgTextGroup.Dequeue();
            node.transform.SetParent(transform);
            return node;
        }
        else
        {
            var prefab = ResourcesLoader.LoadPrefab("battle/battle_hit");
            var obj = Instantiate(prefab, transform);
            return obj.GetComponent<Text>();
        }
    }

    /// <summary>
    /// The uid-to-role table for everything that is alive on the grid. AddBattleRole fills it,
    /// BattleRoleDead and RemoveRoleByUid empty it.
    /// </summary>
    private Dictionary<long, Game.Role> RoleMap = new Dictionary<long, Game.Role>();
    public Game.Role lastSelectRole;

    /// <summary>
    /// Picks the branch in Awake, the queue that messages for this panel land in, the Tp sent with
    /// a drug request and the loot and death rules in BattleRoleDead.
    /// </summary>
    public LogicSer.BattleType tp = LogicSer.BattleType.MainBattle;
    /// <summary>
    /// Static, so each panel that wakes adds its own drug-list rebuild. A DrugChange event, or any
    /// later Awake, runs every rebuild in the list.
    /// </summary>
    static List<UnityAction> drugInvoke = new List<UnityAction>();
    

    private void Awake()
    {
        // Instance battles start with their parent hidden. They also answer BeingAtkNotify by
        // targeting the attacker, either straight away or after the player confirms.
        if (tp == LogicSer.BattleType.InstanceBattle)
        {
            transform.parent.gameObject.SetActive(false);
            var net = LogicService.GetInstance().net;
            net.RegistFunc<LogicSer.BeingAtkNotify>(LogicSer.MsgId.BeingAtkNotify, (n) => {
                // If the player has already selected the attacker, nothing is asked or sent.
                if (lastSelectRole != null && lastSelectRole.RoleUid() == n.AttackerUid)
                {
                    return; //你已选中目标
                }

                // If the "自动反击" key was never stored, the setting counts as on.
                var auto = PlayerCache.HasKey("自动反击") ? PlayerCache.RestoreInUnity<bool>("自动反击") : true;
                if (!auto)
                {
                    ExtentOfTips.Confirm(n.Attacker + "正在攻击你，是否反击？", () => {
                        // The attacker is looked up only when the player confirms, so a role that
                        // died or left in the meantime gives a fly tip and no request.
                        var hasRole = RoleMap.TryGetValue(n.AttackerUid, out var role);
                        if (!hasRole)
                        {
                            ExtentOfTips.Fly("目标已不在范围内");
                        }else
                        {
                            net.SendAndListen<LogicSer.ReqSelectTarget, LogicSer.ResSelectTarget>(LogicSer.MsgId.SelectTarget, req => {
                                req.TargetUid = n.AttackerUid;
                            }, res => {
                                // The selection is moved to the new role only after the server
                                // answers, so a refused request leaves the old selection
                                // highlighted.
                                lastSelectRole?.SetSelect(false);
                                role.SetSelect(true);
                                lastSelectRole = role;
                                ExtentOfTips.Fly("目标选取成功");
                            }, true);
                        }
                    });
                }
                else
                {
                    // In automatic mode, an attacker that is not in RoleMap is ignored without any
                    // tip.
                    var hasRole = RoleMap.TryGetValue(n.AttackerUid, out var role);
                    if (!hasRole)
                    {
                        return;
                    }

                    net.SendAndListen<LogicSer.ReqSelectTarget, LogicSer.ResSelectTarget>(LogicSer.MsgId.SelectTarget, req => {
                        req.TargetUid = n.AttackerUid;
                    }, res => {
                        lastSelectRole?.SetSelect(false);
                        role.SetSelect(true);
                        lastSelectRole = role;
                        ExtentOfTips.Fly("自动反击成功");
                    }, true);
                }
            });
        }

        rolePool = transform.Find("rolePool");
        textLayOut = transform.Find("textLayOut");
        // The first child of textLayOut is a hidden template that dropText copies when its pool is
        // empty.
        dropTextPrefab = textLayOut.GetChild(0).GetComponent<Text>();
        dropTextPrefab.gameObject.SetActive(false);
        recyclePool = transform.Find("recyclePool");

        // Cell size is the panel rect divided by the fixed 8x8 grid; this must run before any role
        // is placed, because GetPositionByXY reads gapSize and startPoint.
        gapSize = GetComponent<RectTransform>().rect.size;
        // Example: a 640x480 panel gives 80x60 cells.
        gapSize.x /= gridColumns;
        gapSize.y /= gridRows;

        // Grid origin is the centre of cell (0,0), offset by the panel's own anchored position.
        // With an 800x800 panel and an 8x8 grid each cell is 100x100, so x and y both start at
        // -400+50 = -350.
        startPoint = new Vector2(-gridColumns * .5f * gapSize.x + gapSize.x * .5f, -gridRows * .5f * gapSize.y + gapSize.y * .5f);
        // Adding anchoredPosition moves the grid with the panel, so the cell centres from
        // GetPositionByXY match the panel's current placement.
        startPoint += GetComponent<RectTransform>().anchoredPosition;

        //战斗信息
        BattleAreaManager.SetBattle(tp, this);
        //战斗
        MsgData.Add(tp, queueMsg);
        if (!once)
        {
            once = true;
            LogicService logic = LogicService.GetInstance();
            // Messages for a BattleType with no registered panel are dropped. Messages that arrive
            // before a panel wakes are not kept.
            logic.net.RegistFunc<LogicSer.BattleDataNotify>(MsgId.BattleDataNotify, n => {
                Queue<object> data;
                var hasInfo = MsgData.TryGetValue(n.BattleTp, out data);
                if (hasInfo)
                {
                    data.Enqueue(n);
                }
            });

            logic.net.RegistFunc<LogicSer.RecoverNotify>(MsgId.RecoverNotify, n => {
                Queue<object> data;
                var hasInfo = MsgData.TryGetValue(n.BattleTp, out data);
                if (hasInfo)
                {
                    data.Enqueue(n);
                }
            });
        }

        // The drug list is rebuilt from the package each time a DrugChange event fires. The close
        // button toggles the list's visibility and does not destroy it.
        Transform drugContent = transform.Find("drugList/Viewport/Content");
        Utils.ButtonEvent(transform.Find("close"), () => {
            var g = transform.Find("drugList").gameObject;
            g.SetActive(!g.activeSelf);
        });

        // The cd image is a 5-second cooldown overlay that is shown after a drug is used and
        // hidden when its fill reaches zero.
        var cd = Utils.Find<Image>(transform, "drugList/cd");
        cd.gameObject.SetActive(false);
        
        drugInvoke.Add(() => {
            // The content is reset and index starts at 0, so ReloadViewListWithOldChild reuses
            // existing slots in order before it makes new ones. Each listed item moves index on by
            // one.
            Utils.CloseAllChild(drugContent);
            int index = 0;
            // Items are listed from highest ItemPoint to lowest. Only scrolls whose config has
            // Shape 6, and drugs, get a slot. Other item types are skipped.
            var list = ServerData.GetRoleData().Package.Items.OrderByDescending((c) => Extend.ItemPoint(c));
            foreach (var item in list)
            {
                if (item.ItemType == LogicSer.EquipType.ItemTypeScroll)
                {
                    PlanTable.Item config = extendOfConfig.GetConfigById<PlanTable.Item>(item.ItemId);
                    if (config != null)
                    {
                        if(config.Shape == 6)
                        {
                            Utils.ReloadViewListWithOldChild(drugContent, ref index, ResourcesLoader.getItemSlotPrefab(), (child) => {
                                child.GetComponent<ItemSlot>().Show(item);
                                Utils.ButtonEvent(child, () => {
                                    // A scroll is used one at a time with UseType 1, and the reply
                                    // fires DrugChange so the list shows the new count.
                                    LogicService.GetInstance().net.SendAndListen<LogicSer.ReqUsedItem, LogicSer.ResUsedItem>(MsgId.UsedItem, (
                                        req) => {
                                        req.List.Add(new Item()
                                        {
                                            ItemUUID = item.ItemUUID,
                                            Count = 1
                                        });
                                        req.UseType = 1;
                                    }, res => {
                                        EventCenter.EM.Singleton.Invoke(EventCenter.EType.DrugChange, null);
                                    }, true);
                                });
                            });
                        }
                    }
                }

                if (item.ItemType == LogicSer.EquipType.ItemTypeDrug)
                {
                    Utils.ReloadViewListWithOldChild(drugContent, ref index, ResourcesLoader.getItemSlotPrefab(), (child) => {
                        child.GetComponent<ItemSlot>().Show(item);
                        Utils.ButtonEvent(child, () => {
                            // Drinking goes through the battle quick-drug request for this panel's
                            // tp. On reply it plays the drink sound on the panel's AudioSource and
                            // starts the cooldown overlay.
                            LogicService.GetInstance().net.SendAndListen<LogicSer.ReqBattleQuickDrug, LogicSer.ResBattleQuickDrug>(MsgId.BattleQuickDrug, req => {
                                req.Tp = tp;
                                req.ItemUid = item.ItemUUID;
                            }, res => {
                                ResourcesLoader.Load<AudioClip>("sound/喝药",clip => {
                                   var source = Utils.TryFindComponent<AudioSource>(transform);
                                   source.clip = clip;
                                   source.loop = false;
                                   source.playOnAwake = false;
                                   source.Play();
                                });
                                cd.gameObject.SetActive(true);
                                cd.fillAmount = 1;
                                // The fill drops from 1 to 0 over 5 seconds and the overlay hides
                                // when it gets there. A second drink restarts the fill from 1.
                                cd.DOFillAmount(0, 5).OnComplete(() => {
                                    cd.gameObject.SetActive(false);
                                });
                            });
                        });
                    });
                }
            }
        });

        EventCenter.EM.Singleton.Add(EventCenter.EType.DrugChange, ea => {
            foreach (var action in drugInvoke)
            {
                action?.Invoke();
            }
        });
        
        // Runs the list once at start so the drug list is filled before any DrugChange event
        // arrives.
        foreach (var action in drugInvoke)
        {
            action?.Invoke();
        }
    }

    /// <summary>
    /// Set by the field initializer, so the queue already exists when Awake puts it into MsgData.
    /// </summary>
    private Queue<object> queueMsg = new Queue<object>();

    public void RemoveRoleByUid(long uid)
    {
        RoleMap.Remove(uid);
    }

    Vector2 startPoint;
    Vector2 gapSize;

    /// <summary>
    /// Example with 100x100 cells and a start of (-350,-350): cell (2,3) maps to (-150,-50). Grid
    /// indices are not clamped, so cells outside 0..7 fall outside the panel.
    /// </summary>
    public Vector2 GetPositionByXY(int x, int y)
    {
        return startPoint + new Vector2(gapSize.x * x, gapSize.y * y);
    }

    /// <summary>
    /// The float coordinates are cast to int, which truncates toward zero: (2.7,3.2) gives cell
    /// (2,3) and (-0.5,0) gives (0,0).
    /// </summary>
    public Vector2 GetPositionByXY(Vector2 p)
    {
        return GetPositionByXY((int)p.x, (int)p.y);
    }

    public Role FindRoleInMap(Int64 uid)
    {
        RoleMap.TryGetValue(uid, out var val);
        return val;
    }

    /// <summary>
    /// Walks a snapshot of the roles, so the callback may add or remove roles without breaking the
    /// loop. The walk stops at the first callback that returns false.
    /// </summary>
    public void RangeAllRole(Func<Role, bool> func)
    {
        var list = new List<Role>(RoleMap.Values);
        foreach (var role in list)
        {
            var next = func.Invoke(role);
            if (!next)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 清理战斗内的怪物
    /// </summary>
    /// <returns></returns>
    public void ClearAllMon()
    {
        // Empties the whole message queue. From each BattleDataNotify only the death list is
        // applied, and everything else, including recover messages, is thrown away.
        while (queueMsg.Count > 0)
        {
            var msg = queueMsg.Dequeue();
            if (msg != null && msg is LogicSer.BattleDataNotify)
            {
                LogicSer.BattleDataNotify data = msg as LogicSer.BattleDataNotify;
                if (data.DeadRoles.Count > 0)
                {
                    BattleRoleDead(data.DeadRoles);
                }
            }
        }

        // Every role except the player's own is played dead and released, using a snapshot because
        // Dead callbacks may change the map.
        var list = new List<Role>(RoleMap.Values);
        foreach (var r in list)
        {
            if (r.RoleUid() != ServerData.GetRoleUid())
            {
                r.Dead(true, () => { r.Release(); });
            }
        }
    }

    void FixedUpdate()
    {
        // At most one message is handled per fixed step, so a burst of notifies is played out over
        // several steps in the order it arrived.
        if (queueMsg.Count > 0)
        {
            var msg = queueMsg.Dequeue();
            if (msg is LogicSer.BattleDataNotify)
            {
                LogicSer.BattleDataNotify data = msg as LogicSer.BattleDataNotify;
                ReadBattleDataNotify(data);
            }
            else if (msg is LogicSer.RecoverNotify)
            {
                LogicSer.RecoverNotify data = msg as LogicSer.RecoverNotify;
                foreach (var each in data.MsgList)
                {
                    // Recover entries for uids that are not on the grid are skipped.
                    var get = RoleMap.TryGetValue(each.Uid, out var r);
                    if (get)
                    {
                        r.TakeCure(each.Hp, each.CurHp);
                        r.AddMp(each.Mp, each.CurMp);
                        r.FlashRoleStateBar();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The drop setting is read from PlayerCache every time. With it off, only the text lines are
    /// shown.
    /// </summary>
    private void DropFunc(IEnumerable<LogicSer.Item> dropList, Vector3 p)
    {
        var drop = PlayerCache.RestoreInUnity<bool>("物品掉落");
        // On an inactive panel nothing is shown, but the items are still added to the package
        // below.
        if (gameObject.activeInHierarchy)
        {
            Vector3 roleBtnPos = UIManager.GetInstance().btnGroup.Find("roleBtn").position;
            foreach (Item each in dropList)
            {
                PlanTable.Item config = extendOfConfig.GetConfigById<PlanTable.Item>(each.ItemId);
                if (config != null)
                {
                    // The experience item is reported as gained experience with its count, and it
                    // never gets a fly icon.
                    if (each.ItemId == ServerData.gameExpId)
                    {
                        dropText($"经验增加{each.Count}");
                    }
                    else
                    {
                        dropText($"{config.Name} * {each.Count}  被发现");
                        if (drop)
                        {
                            var img = getFlyImg().GetComponent<Image>();
                            img.sprite = ResourcesLoader.LoadItemImg(each.ItemId);
                            img.SetNativeSize();
                            img.transform.position = p;
                            // The icon first drifts by an integer offset from -10 to 9 on each
                            // axis over 1 second, because Random.Range with int bounds excludes
                            // the maximum. It then follows a curve to the role button in 0.5
                            // seconds and goes back to the fly pool.
                            img.transform.DOMove(p + new Vector3(-10 + Random.Range(0, 20), -10 + Random.Range(0, 20)), 1).OnComplete(() => {
                                var path = Utils.DrawCurve(img.transform.position, roleBtnPos, 150);
                                img.transform.DOPath(path, .5f).OnComplete(() => {
                                    putInFlyPool(img.transform);
                                });
                            });
                        }
                    }
                }
            }
        }
        ServerData.AddItemToPackage(dropList);
    }

    /// <summary>
    /// Playback speed passed to SrcAnimator.SetClips. Buff effects use a quarter of it, which is 5.
    /// </summary>
    private int animationSpeed = 20;

    // 掉落物品的展示在info面板
    private void dropText(string text)
    {
        Text node;
        if (textPool.Count > 0)
        {
            node = textPool.Dequeue();
            // A reused line is moved to the end of the layout, so the newest line is always last.
            node.transform.SetAsLastSibling();
        }
        else
        {
            node = GameObject.Instantiate(dropTextPrefab, textLayOut);
        }

        node.text = text;
        node.gameObject.SetActive(true);
        // Each line stays for 5 seconds and then fades out over 0.5 seconds. Setting the colour to
        // green resets alpha to 1, so the line is visible when it is taken from the pool again.
        node.DOFade(0, 0.5f).SetDelay(5).OnComplete(() => {
            node.color = Color.green;
            node.gameObject.SetActive(false);
            textPool.Enqueue(node);
        });
    }

    Queue<Text> textPool = new Queue<Text>();

    /// <summary>
    /// 战斗场景数据
    /// </summary>
    /// <param name="data"></param>
    private void ReadBattleDataNotify(BattleDataNotify data)
    {
        // New roles are spawned first, so damage and movement entries in the same message can find
        // them.
        AddBattleRole(data.RoleList);
        // Deaths at top level are handled here only when there are no damage entries. Otherwise
        // deaths come through each target's DeadRole once its hit has played.
        if (data.ListOfDmg.Count == 0 && data.DeadRoles.Count > 0)
        {
            BattleRoleDead(data.DeadRoles);
        }

        foreach (var dmg in data.ListOfDmg)
        {
            var ok = RoleMap.TryGetValue(dmg.Attacker, out var self);
            if (ok)
            {
                // A damage entry with BuffDmg is handled by the buff path alone. It skips the
                // skill name, the MP cost and every effect.
                if (dmg.BuffDmg != null)
                {
                    //这是过致死线产生的伤害
                    self.BuffEffect(dmg.BuffDmg);
                    BattleRoleDead(dmg.BuffDmg.DeadRole);
                    self.FlashRoleStateBar();
                    continue;
                }

                // A skill id with no config row gives null, which skips the name text and makes
                // SkillCastEffect finish at once.
                var skill = extendOfConfig.GetConfigById<PlanTable.Magic>(dmg.UseSkill);
                self.FlashMaxHp(dmg.MaxHp);
                // Skill id 1, and a skill with no config row, show no name text over the caster.
                if (skill != null && skill.Id != 1)
                {
                    self.FlyText(skill.MagName, Color.magenta);
                }

                // MP cost and the state bar are updated before the cast animation, but damage
                // waits until the cast effect's end callback.
                self.CostMp(dmg.CostMp, dmg.AttackerMp);
                self.FlashRoleStateBar();
                SkillCastEffect(skill, self.transform.localPosition, () => {
                    self.PlaySkillSound(dmg.UseSkill);
                    var rangeCenter = self.transform.localPosition;
                    // The range effect is centred on the first target that is still on the grid.
                    // If no target is found, it stays on the caster.
                    var foundFirst = false;
                    foreach (var targetDmg in dmg.TargetDmg)
                    {
                        var hasTarget = RoleMap.TryGetValue(targetDmg.Uid, out var target);
                        if (hasTarget)
                        {
                            if (!foundFirst)
                            {
                                foundFirst = true;
                                rangeCenter = target.transform.localPosition;
                            }

                            // How a target is hit: a skill with a fly effect launches a
                            // projectile, a skill with a cast effect hits on the spot, and a skill
                            // with neither first moves the caster to the target.
                            if (string.IsNullOrEmpty(skill.FlyEffect))
                            {
                                if (!String.IsNullOrEmpty(skill.Atfirst))
                                {
                                    BattleRoleGetHit(skill, target, targetDmg);
                                }
                                else
                                {
                                    self.MoveToTarget(target, () => {
                                        BattleRoleGetHit(skill, target, targetDmg);
                                    });
                                }
                            }
                            else
                            {
                                SkillFlyEffect(skill, self.transform.localPosition, target.transform.localPosition, () => {
                                    BattleRoleGetHit(skill, target, targetDmg);
                                });
                            }
                        }
                    }

                    SkillCastRangeEffect(skill, rangeCenter);
                });
            }
        }

        // Movement is applied right away and does not wait for the skill animations started above.
        foreach (var kv in data.RoleMoving)
        {
            var hasSelf = RoleMap.TryGetValue(kv.Key, out var self);
            if (hasSelf)
            {
                var pos = kv.Value;
                self.MakeMoving(pos);
            }
        }
    }

    private void BattleRoleGetHit(PlanTable.Magic skill, Role target, BattleDamage targetDmgVal)
    {
        SkillHitEffect(skill, target.transform.localPosition);
        // With no cure and no damage, the hit still runs TakeDmg with 0 unless the entry carries
        // buffs. Example: Dmg 0 with 2 EffectBuff entries shows no damage number, while Dmg 0 with
        // none shows a 0 hit.
        if (targetDmgVal.Cure == 0)
        {
            if (targetDmgVal.Dmg != 0 || targetDmgVal.EffectBuff.Count <= 0)
            {
                target.TakeDmg(targetDmgVal.Dmg, targetDmgVal.Critical, targetDmgVal.HpCur);
            }
        }
        else
        {
            target.TakeCure(targetDmgVal.Cure, targetDmgVal.HpCur);
        }

        target.FlashRoleStateBar();
        target.BuffEffectPlay(targetDmgVal);
        // Deaths are applied after the hit visuals, so the target shows its last hit before it
        // plays dead.
        BattleRoleDead(targetDmgVal.DeadRole);
    }

    private void BattleRoleDead(IEnumerable<LogicSer.BattleRoleDead> deadRoles)
    {
        foreach (var deadInfo in deadRoles)
        {
            // Uids that are already gone from the map are skipped. This lets the same death show
            // up in more than one list and still be handled only once.
            bool has = RoleMap.TryGetValue(deadInfo.RoleUid, out var deadRole);
            if (has)
            {
                if (deadRole==null)
                {
                    Log.Error("error in remove" + deadInfo);
                    continue;
                }
                
                // The role is removed from the map before its death animation, so later messages
                // cannot target it.
                RoleMap.Remove(deadInfo.RoleUid);
                // Because && binds tighter than ||, loot shows in main battles for any death.
                // In instance battles it shows only for deaths whose Belong is the player.
                if ((deadInfo.Belong == ServerData.GetRoleUid() && tp == LogicSer.BattleType.InstanceBattle || tp == LogicSer.BattleType.MainBattle))
                {
                    DropFunc(deadInfo.ItemList, deadRole.transform.position);
                }

                // RemoveDead is passed through to the role, and the role goes back through Release
                // when its death has played.
                deadRole.Dead(deadInfo.RemoveDead, () => {
                    deadRole.Release();
                });
                // The player's own death brings up a 20-second revive bar in the main battle and a
                // return-to-town alert in an instance battle.
                if (deadInfo.RoleUid == ServerData.GetRoleUid())
                {
                    if (tp == LogicSer.BattleType.MainBattle)
                    {
                        // In the main battle a 20-second revive bar is shown. It is guarded by
                        // roleBar, so repeated deaths do not stack bars, and it is cleared when
                        // its countdown ends.
                        if (roleBar == null)
                        {
                            ProgressBar pb = Instantiate(ResourcesLoader.Load<Transform>("prefab/tips/progressBar"),transform).GetComponent<ProgressBar>();
                            // The bar's world position is saved and put back after roleBar is set.
                            var xy = pb.transform.position;
                            roleBar = pb;
                            pb.transform.position = xy;
                            pb.Show(20, () => {
                                Destroy(roleBar.gameObject);
                                roleBar = null;
                            },"主角复活");
                        }
                    }
                    else if (tp == LogicSer.BattleType.InstanceBattle)
                    {
                        ExtentOfTips.Alert("您已战死，请手动回城", null);
                    }
                }
            }
        }
    }

    private ProgressBar roleBar;

    /// <summary>
    /// A uid that is already in the map gets its HUD set up again and is moved to the new cell
    /// instead of getting a second role object.
    /// </summary>
    public void AddBattleRole(IEnumerable<LogicSer.SpawnRole> roles)
    {
        foreach (var roleInfo in roles)
        {
            if (roleInfo.Uid == ServerData.GetRoleUid())
            {
                // 主角
                roleBar?.DOKill(true);
            }

            // When the player respawns, any tween targeting the revive bar is killed and completed
            // before the role is updated.
            var hasRole = RoleMap.TryGetValue(roleInfo.Uid, out var role);
            if (hasRole)
            {
                role.InitHUD(roleInfo, this);
                role.transform.localPosition = GetPositionByXY(Extend.Convert(roleInfo.Location));
            }
            else
            {
                RoleMap.Add(roleInfo.Uid, MakeBattleRole(roleInfo));
            }
        }
    }

    /// <summary>
    /// The role is placed on its cell before InitHUD is given the role info and this panel.
    /// </summary>
    private Game.Role MakeBattleRole(LogicSer.SpawnRole roleInfo)
    {
        var entity = GetFromRolePool();
        entity.transform.localPosition = GetPositionByXY(Extend.Convert(roleInfo.Location));
        entity.InitHUD(roleInfo, this);
        return entity;
    }

    /// <summary>
    /// Hit effects are skipped when the "skillEffect" setting is off, the panel is muted, or the
    /// skill has no HitEffect. A played effect image goes back to the effect pool when its clip
    /// ends.
    /// </summary>
    public void SkillHitEffect(PlanTable.Magic skill, Vector3 targetPosition)
    {
        var effect = PlayerCache.RestoreInUnity<bool>("skillEffect");
        if (!effect)
        {
            return;
        }

        if (skill == null || string.IsNullOrEmpty(skill.HitEffect) || mute)
        {
            return;
        }

        ResourcesLoader.LoadAll<Sprite>("skill/" + skill.HitEffect, list => {
            var node = getEffectImg();
            node.localPosition = targetPosition;
            var src = node.GetComponent<SrcAnimator>().SetClips(list, animationSpeed).setNativeSize();
            src.OnComplete(() => { putInEffectPool(node); }, true);
        });
    }

    /// <summary>
    /// Every early exit still calls endAction, so the hit chain in ReadBattleDataNotify goes on
    /// even when nothing is shown. When LoadAll reports failure, endAction is also called at once.
    /// </summary>
    public void SkillCastEffect(PlanTable.Magic skill, Vector3 castPosition, UnityAction endAction)
    {
        var effect = PlayerCache.RestoreInUnity<bool>("skillEffect");
        if (!effect)
        {
            endAction?.Invoke();
            return;
        }

        if (skill == null || string.IsNullOrEmpty(skill.Atfirst) || mute)
        {
            endAction?.Invoke();
            return;
        }

        var has = ResourcesLoader.LoadAll<Sprite>("skill/" + skill.Atfirst, list => {
            var node = getEffectImg();
            node.localPosition = castPosition;
            var src = node.GetComponent<SrcAnimator>().SetClips(list, animationSpeed).setNativeSize();
            src.OnComplete(() => {
                putInEffectPool(node);
                endAction?.Invoke();
            }, true);
        });
        if (!has)
        {
            endAction?.Invoke();
        }
    }

    /// <summary>
    /// Buff effects do not check the skillEffect setting. Time is in milliseconds, so 3000 keeps
    /// the effect on the role for 3 seconds.
    /// </summary>
    public void SkillBuffEffect(PlanTable.Buff buff, int time, Role role)
    {
        if (buff == null || string.IsNullOrEmpty(buff.effectId) || mute)
        {
            return;
        }

        ResourcesLoader.LoadAll<Sprite>("skill/" + buff.effectId, list => {
            var node = getEffectImg();
            node.GetComponent<SrcAnimator>().SetClips(list, animationSpeed / 4).setNativeSize();

            Tween animation = null;
            void destroyCallback()
            {
                animation?.Kill(true);
            }

            // The role's dead-invoker list kills the tween with completion, which runs OnComplete
            // and returns the image to the pool when the role dies early.
            role.GetDeadInvokerList().Add(destroyCallback);

            // On each update the image copies the role's local position, so it follows a moving
            // role until the time runs out.
            animation = role.transform.WaitForSeconds((float)time / 1000).OnUpdate(() => { node.localPosition = role.transform.localPosition; }).OnComplete(() => { putInEffectPool(node); });
        });
    }

    /// <summary>
    /// Same gating as the hit effect, but the clip is sized with setNativeSize(3) and centred on
    /// the point chosen in ReadBattleDataNotify.
    /// </summary>
    public void SkillCastRangeEffect(PlanTable.Magic skill, Vector3 center)
    {
        if (mute) return;
        var effect = PlayerCache.RestoreInUnity<bool>("skillEffect");
        if (!effect)
        {
            return;
        }

        if (skill == null || string.IsNullOrEmpty(skill.CastRangeEffect))
        {
            return;
        }

        ResourcesLoader.LoadAll<Sprite>("skill/" + skill.CastRangeEffect, list => {
            var node = getEffectImg();
            node.localPosition = center;
            var src = node.GetComponent<SrcAnimator>().SetClips(list, animationSpeed).setNativeSize(3);
            src.OnComplete(() => { putInEffectPool(node); }, true);
        });
    }

    /// <summary>
    /// As with the cast effect, every exit path calls endAction so the target still takes its hit.
    /// The projectile's move takes 0.1 seconds, and when it completes the image is pooled and the
    /// hit is applied.
    /// </summary>
    public void SkillFlyEffect(PlanTable.Magic skill, Vector3 start, Vector3 end, UnityAction endAction)
    {
        if (mute)
        {
            endAction?.Invoke();
            return;
        }

        var effect = PlayerCache.RestoreInUnity<bool>("skillEffect");
        if (!effect)
        {
            endAction?.Invoke();
            return;
        }

        if (skill == null || string.IsNullOrEmpty(skill.FlyEffect))
        {
            endAction?.Invoke();
            return;
        }

        var has = ResourcesLoader.LoadAll<Sprite>("skill/" + skill.FlyEffect, list => {
            var node = getEffectImg();
            node.localPosition = start;
            node.DOLocalMove(end, 0.1f).OnComplete(() => {
                putInEffectPool(node);
                endAction?.Invoke();
            });
            node.GetComponent<SrcAnimator>().SetClips(list, animationSpeed).setNativeSize();
        });
        if (!has)
        {
            endAction?.Invoke();
        }
    }
}
