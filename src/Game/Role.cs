/*
 * Drives one combatant's on-screen HUD in a battle. InitHUD caches the child widgets, binds the
 * owning BattleInstance, then fills sprite, colour, name and bars from a SpawnRole that is kept as
 * roleStateInfo. Later battle events call TakeDmg, TakeCure, CostMp, AddMp, BuffEffect or
 * FlashRoleState. These float text and write hp/mp into that SpawnRole, but the bars only change
 * when ShowState or FlashRoleStateBar runs. Dead plays a death effect, removes the role from the
 * manager by uid, and runs and clears the registered dead callbacks. Sounds share a growing set of
 * AudioSources on this object, and floating text is taken from and returned to the manager.
 */
using DG.Tweening;
using Google.Protobuf;
using LogicSer;
using Newtonsoft.Json;
using PlanTable;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class Role : MonoBehaviour
    {
        /// <summary>
        /// Set by InitHUD. Pools, positions, mute, battle type and target selection all come from
        /// it, so other methods need InitHUD to have run first.
        /// </summary>
        BattleInstance manager;

        Image hpBar, mpBar, roleImg, bgImg;

        Text roleName, hpValText;

        /// <summary>
        /// Holds the SpawnRole uid while the role is alive, and is reset to 0 by Dead.
        /// </summary>
        long battleRoleUid = 0;

        /// <summary>
        /// Shared by every Role. FlashRoleStateBar pushes the player's own hp/mp to TopUI only when
        /// this matches the battle type of the role's manager.
        /// </summary>
        public static BattleType activeType;

        /// <summary>
        /// Makes initAll do its widget lookups only once for this object, however many times
        /// InitHUD is called.
        /// </summary>
        bool loaded;

        /// <summary>
        /// Callbacks that Dead runs once, in order, then clears. Outside code adds to it through
        /// GetDeadInvokerList.
        /// </summary>
        List<UnityAction> deadInvoker = new List<UnityAction>();

        List<AudioSource> sourceList = new List<AudioSource>();

        void initAll()
        {
            if (loaded)
                return;
            loaded = true;
            roleName = Utils.Find<Text>(transform, "roleName");
            hpBar = Utils.Find<Image>(transform, "hp/bar");
            mpBar = Utils.Find<Image>(transform, "mp/bar");
            hpValText = Utils.Find<Text>(transform, "hp/Text");
            roleImg = GetComponent<Image>();
            bgImg = Utils.Find<Image>(transform, "bg");
        }

        /// <summary>
        /// Sprite and colour from before the selection look was applied. lastSp being null means
        /// nothing is saved.
        /// </summary>
        Sprite lastSp;

        Color lastColor;

        /// <summary>
        /// Saving only when lastSp is null keeps a second SetSelect(true) from overwriting the
        /// saved look with the red selection sprite. SetSelect(false) restores the saved look and
        /// clears lastSp for the next selection.
        /// </summary>
        public void SetSelect(bool set)
        {
            if (set)
            {
                var spNew = ResourcesLoader.Load<Sprite>("common/select", true);
                if (lastSp == null)
                {
                    lastSp = roleImg.sprite;
                    lastColor = roleImg.color;
                }
                roleImg.sprite = spNew;
                roleImg.color = Color.red;
            }
            else
            {
                roleImg.sprite = lastSp;
                roleImg.color = lastColor;
                lastSp = null;
            }
        }
        /// <summary>
        /// The live per-role battle data. Hp, Mp, MaxHp and Location are written into this object,
        /// and the bars are redrawn from it.
        /// </summary>
        SpawnRole roleStateInfo;
        void InitBattleState(SpawnRole role)
        {
            if (role == null)
                return;
            battleRoleUid = role.Uid;
            roleStateInfo = role;
            var info = role.BattleKind;
            Utils.EventCancel(transform);
            // When PK is allowed, clicking any role other than the player's own asks for
            // confirmation and sends SelectTarget. On reply, the previously selected role is
            // unselected and this one becomes manager.lastSelectRole.
            if (manager.canPk)
            {
                if(role.Uid != ServerData.GetRoleUid())
                Utils.OnEvent(transform, EventTriggerType.PointerClick, (BaseEventData _) =>
                {
                    ExtentOfTips.Confirm($"是否选择{info.RoleName}为强制目标？", () => {
                        LogicService.GetInstance().net.SendAndListen<ReqSelectTarget, ResSelectTarget>(MsgId.SelectTarget, req =>
                        {
                            req.TargetUid = role.Uid;
                        }, res =>
                        {
                            manager.lastSelectRole?.SetSelect(false);
                            SetSelect(true);
                            manager.lastSelectRole = this;
                            ExtentOfTips.Fly("目标选取成功");
                    }, true);
                    }, null);
                });
            }
            if (info.RoleKind == RoleKind.RoleTypeMonster)
            {
                var monster = ConfigManager.GetInstance().GetConfigById<PlanTable.Monster>(info.MonId);
                if (monster != null)
                {
                    roleImg.sprite = ResourcesLoader.Load<Sprite>("common/slime", true);
                    bgImg.gameObject.SetActive(false);
                    // Levels 0 to 3 each set a tint. Any other level leaves roleImg's current
                    // colour unchanged.
                    switch (monster.MonLevel)
                    {
                        case 0:
                            roleImg.color = Color.white;
                            break;
                        case 1:
                            roleImg.color = Utils.HexToColor("149243ff");
                            break;
                        case 2:
                            roleImg.color = Utils.HexToColor("F5E828ff");
                            break;
                        case 3:
                            roleImg.color = Utils.HexToColor("E62082ff");
                            break;
                    }
                    ResourcesLoader.Load<AudioClip>($"sound/mon/{monster.MoSound}", (AudioClip clip) => PlaySound(clip), true);
                    // Digits are stripped from the configured name. A summoner name, when present,
                    // goes on a second line in green.
                    SetRoleName(Utils.replaceAllDigit(monster.Name) + (string.IsNullOrEmpty(info.SummonPersonName) ? "" : "\n" + Utils.ColorText(info.SummonPersonName, "green")));
                }
                else
                {
                    SetRoleName("未知怪物");
                }

            }
            else if (info.RoleKind == RoleKind.RoleTypePerson)
            {
                roleImg.sprite = ResourcesLoader.Load<Sprite>("common/strong", true);
                bgImg.gameObject.SetActive(true);
                // Colour priority: the player's own role is white, then a Red role is red, and
                // everyone else is blue.
                if (role.Uid == ServerData.GetRoleUid())
                {
                    roleImg.color = Color.white;
                    bgImg.color = Color.white;
                }
                else if (info.Red)
                {
                    roleImg.color = Color.red;
                    bgImg.color = Color.red;
                }
                else
                {
                    roleImg.color = Utils.HexToColor("1C96D4ff");
                    bgImg.color = Utils.HexToColor("1C96D4ff");
                }
                // A clone shows its Belong value over a fixed label. Without Belong, only the name
                // is shown, red or black by the Red flag. Otherwise Belong is added in green under
                // a black name.
                if (info.CloneRole)
                    SetRoleName(role.BattleKind.Belong + "\n分身" );
                else if (string.IsNullOrEmpty(info.Belong))
                {
                    SetRoleName(Utils.ColorText(info.RoleName,info.Red?"red":"black") ?? "");
                }
                else
                {
                    SetRoleName(Utils.ColorText(info.RoleName, "black") + "\n" + Utils.ColorText(info.Belong, "green"));
                }
            }
            // FlashRoleStateBar repeats ShowState with the same values and also updates TopUI when
            // this is the player's own role.
            ShowState(role.Hp, role.MaxHp, role.Mp, role.MaxMp);
            FlashRoleStateBar();
        }

        /// <summary>
        /// With removeDead, call runs at once. Otherwise the image flashes red for 0.1s and the
        /// object moves far off screen (local 9999,9999,9999). One second later the colour is reset
        /// and call runs. The bookkeeping below does not wait for these animations.
        /// </summary>
        public void Dead(bool removeDead, UnityAction call)
        {
            var img = GetComponent<Image>();
            if (removeDead)
            {
                if(roleStateInfo != null && roleStateInfo.BattleKind.RoleKind == RoleKind.RoleTypePerson)
                    ResourcesLoader.Load<AudioClip>("sound/传送地图", (AudioClip clip) => PlaySound(clip), true);
                call?.Invoke();
            }
            else
            {
                img.DOColor(Color.red, 0.1f).OnComplete(() =>
                {
                    transform.localPosition = Vector3.one * 9999;
                    Utils.WaitForSeconds(transform, 1).OnComplete(() =>
                    {
                        img.color = Color.white;
                        call?.Invoke();
                    });
                });
                if (roleStateInfo != null && roleStateInfo.BattleKind.RoleKind == RoleKind.RoleTypePerson)
                    ResourcesLoader.Load<AudioClip>("sound/杀别人", (AudioClip clip) => PlaySound(clip), true);
            }
            //更新下战地图
            if (manager.tp == BattleType.MainBattle)
            {
                if (roleStateInfo == null)
                    return;
                // When the player's own role dies, every role in another camp is refilled to MaxHp
                // and its bars are redrawn.
                if (battleRoleUid == ServerData.GetRoleUid())
                {
                    manager.RangeAllRole((Role role) => {
                        if (role.roleStateInfo.CampType != roleStateInfo.CampType)
                        {
                            role.roleStateInfo.Hp = role.roleStateInfo.MaxHp;
                            role.FlashRoleStateBar();
                        }
                        return true;
                    });
                }
                var info = roleStateInfo.BattleKind;
                // A main-line boss killed with removeDead false raises UnlockMap to the current
                // MapId. For example, UnlockMap 3 and MapId 5 becomes 5, while UnlockMap 6 is
                // kept.
                if (info != null && info.MainLineBoss && !removeDead)
                {
                    var act = ServerData.GetRoleData();
                    if (act.UnlockMap < act.MapId)
                    {
                        act.UnlockMap = act.MapId;
                    }
                }
            }

            // The manager is told before battleRoleUid is cleared, because it looks the role up by
            // this uid.
            manager.RemoveRoleByUid(battleRoleUid);
            battleRoleUid = 0;
            foreach (var inv in deadInvoker)
            {
                inv?.Invoke();
            }
            deadInvoker.Clear();
           
        }

        public List<UnityAction> GetDeadInvokerList()
        {
            return deadInvoker;
        }

        public long RoleUid()
        {
            return battleRoleUid;
        }

        /// <summary>
        /// Example: hp 30 and hpMax 120 give a fill of 0.25 and the text "30/120". An mpMax of 0 or
        /// less hides the whole mp bar through its parent.
        /// </summary>
        public void ShowState(int hp, int hpMax, int mp, int mpMax)
        {
            float hpFill = hp / (float)hpMax;
            hpValText.text = $"{hp}/{hpMax}";
            hpBar.fillAmount = hpFill;
            if (mpMax > 0)
            {
                mpBar.transform.parent.gameObject.SetActive(true);
                float mpFill = mp / (float)mpMax;
                mpBar.fillAmount = mpFill;
            }
            else
            {
                mpBar.transform.parent.gameObject.SetActive(false);
            }
        }

        public void SetRoleName(string roleName)
        {
            this.roleName.text = roleName;
        }

        /// <summary>
        /// Hands this object back to the manager's role pool. InitHUD re-fills it on reuse, and
        /// loaded keeps the widget lookups from repeating.
        /// </summary>
        public void Release()
        {
            manager.PutInRolePool(this);
        }

        /// <summary>
        /// Order matters: InitBattleState reads the cached widgets and manager.canPk, so both are
        /// set up before it.
        /// </summary>
        public void InitHUD(SpawnRole role,BattleInstance battle)
        {
            initAll();
            manager = battle;
            InitBattleState(role);
        }

        public void FlashRoleStateBar()
        {
            if (roleStateInfo != null)
                ShowState(roleStateInfo.Hp, roleStateInfo.MaxHp, roleStateInfo.Mp, roleStateInfo.MaxMp);
            // TopUI is only touched for the player's own role, and only in the battle whose type
            // matches activeType.
            if (roleStateInfo != null && roleStateInfo.Uid == ServerData.GetRoleUid() && activeType == manager.tp)
            {
                UIManager.GetUI<TopUI>(UIManager.UIType.TopUI).
                        SetHpMp(roleStateInfo.Hp, roleStateInfo.MaxHp, roleStateInfo.Mp, roleStateInfo.MaxMp);
            }
        }

        /// <summary>
        /// Only the data changes. The bars show the new maximum after the next FlashRoleStateBar.
        /// </summary>
        public void FlashMaxHp(int maxHp)
        {
            if (roleStateInfo == null)
                return;
            roleStateInfo.MaxHp = maxHp;
        }

        /// <summary>
        /// Shared switch. When false, FlyText shows nothing for any role.
        /// </summary>
        public static bool dmgTextSwitch;

        public static bool skilleffect;

        /// <summary>
        /// Kept so that a new hit can end the previous shake first.
        /// </summary>
        Tween shakeTween;

        public void TakeDmg(int dmg, bool critical, int curHp)
        {
            // Killing with complete set to true runs the old OnComplete, so the scale snaps back
            // to one before the new shake starts.
            shakeTween?.Kill(true);
            shakeTween = transform.DOShakeScale(0.02f, 1, 10, 90, true).OnComplete(() =>
            {
                transform.localScale = Vector3.one;
            });
            // Roles with no state are treated like monsters. MonId then falls back to 0, and the
            // hurt sound only plays if a Monster config is found.
            if (roleStateInfo == null || (roleStateInfo != null && roleStateInfo.BattleKind.RoleKind == RoleKind.RoleTypeMonster))
            {
                var monster = extendOfConfig.GetConfigById<PlanTable.Monster>(roleStateInfo?.BattleKind.MonId ?? 0);
                if (monster != null)
                {
                    ResourcesLoader.Load<AudioClip>($"sound/mon/{monster.DcSound}", (AudioClip clip) => PlaySound(clip), true);
                }
            }
            DmgTextFloat(dmg, critical);
            // Hp is stored but not redrawn here. A later FlashRoleStateBar shows it.
            if (roleStateInfo != null)
                roleStateInfo.Hp = curHp;
        }

        void PlaySound(AudioClip clip)
        {
            // Sound is dropped while the object is inactive or the manager is muted, and it plays
            // at a fixed volume of 0.3.
            if (!gameObject.activeInHierarchy || manager.mute)
                return;
            var source = GetAudioSource();
            source.clip = clip;
            source.volume = 0.3f;
            source.Play();
        }

        public void TakeCure(int cure, int curHp)
        {
            // A zero amount shows no text and also leaves Hp unchanged.
            if (cure == 0)
                return;
            FlyText("+" + cure, Color.green);
            if (roleStateInfo != null)
                roleStateInfo.Hp = curHp;
        }

        public void FlashRoleState(int hp, int mp)
        {
            if (roleStateInfo != null)
            {
                roleStateInfo.Mp = mp;
                roleStateInfo.Hp = hp;
            }
        }

        public void CostMp(int mp, int curmp)
        {
            // As in TakeCure, zero skips both the floating text and the Mp update.
            if (mp == 0)
                return;
            FlyText("-" + mp, Color.blue);
            if (roleStateInfo != null)
                roleStateInfo.Mp = curmp;
        }

        public void AddMp(int mp, int curmp)
        {
            if (mp == 0)
                return;
            FlyText("+" + mp, Color.blue);
            if (roleStateInfo != null)
                roleStateInfo.Mp = curmp;
        }
        public void PlaySkillSound(int skillId)
        {
            if (!gameObject.activeInHierarchy)
                return;
            var skill = extendOfConfig.GetConfigById<PlanTable.Magic>(skillId);
            // Id 1 is handled apart. For monsters, or roles with no state, it plays the monster's
            // AtkSound, or a fixed skill clip when no Monster config is found. Persons play a
            // fixed clip. Any other id plays the Magic's Sound unless it is empty.
            if (skillId  == 1)
            {
                if (roleStateInfo == null || (roleStateInfo != null && roleStateInfo.BattleKind.RoleKind == RoleKind.RoleTypeMonster))
                {
                    var monster = extendOfConfig.GetConfigById<PlanTable.Monster>(roleStateInfo?.BattleKind.MonId ?? 0);
                    if (monster == null)
                    {
                        ResourcesLoader.Load<AudioClip>($"sound/skill/12011", (AudioClip clip) => PlaySound(clip), true);
                    }
                    else
                    {
                        ResourcesLoader.Load<AudioClip>($"sound/mon/{monster.AtkSound}", (AudioClip clip) => PlaySound(clip), true);
                    }
                }
                else
                {
                    ResourcesLoader.Load<AudioClip>($"sound/skill/普攻", (AudioClip clip) => PlaySound(clip), true);
                }
            }
            else
            {
                if (skill.Sound != "")
                    ResourcesLoader.Load<AudioClip>($"sound/skill/{skill.Sound}", (AudioClip clip) => PlaySound(clip), true);
            }

        }

        /// <summary>
        /// Reuses the first source that is not playing, and only adds a new component when all are
        /// busy. The list grows to the largest number of clips that have played at once.
        /// </summary>
        AudioSource GetAudioSource()
        {
            foreach (var source in sourceList)
            {
                if (source.isPlaying)
                    continue;
                source.playOnAwake = false;
                source.loop = false;
                return source;
            }
            var newSource = gameObject.AddComponent<AudioSource>();
            sourceList.Add(newSource);
            newSource.playOnAwake = false;
            newSource.loop = false;
            return newSource;

        }

        /// <summary>
        /// Location is updated right away while the 0.5s move tween is still running. Code that
        /// reads Location sees the target cell at once.
        /// </summary>
        public void MakeMoving(Position position)
        {
            var newPos = manager.GetPositionByXY(position.Convert());
            transform.DOLocalMove(newPos, 0.5f).SetEase(Ease.InOutExpo);
            roleStateInfo.Location = position;

        }

        /// <summary>
        /// Lunges to the target in 0.1s, calls afterCall on contact, then returns in 0.05s. The
        /// return point comes from Location when the call starts, not from where the transform
        /// happens to be.
        /// </summary>
        public void MoveToTarget(Role target, UnityAction afterCall)
        {
            var oldPosition = manager.GetPositionByXY(roleStateInfo.Location.Convert());
            transform.DOLocalMove(target.transform.localPosition, 0.1f).SetEase(Ease.InOutExpo).OnComplete(()=> {
                afterCall.Invoke();
                transform.DOLocalMove(oldPosition, 0.05f);
            });
        }

        void DmgTextFloat(int dmg, bool critical)
        {
            // Zero damage floats as a miss instead of "-0".
            if (dmg == 0)
                FlyText("miss", Color.gray);
            else if (critical)
                FlyText($"暴击 -{dmg}", Color.yellow);
            else
                FlyText($"-{dmg}", Color.red);
        }

        public void BuffEffect(BattleDamage dmg)
        {
            foreach (var b in dmg.EffectBuff)
            {
                // Each buff floats its DmgPer, or an empty line when it is 0. Hp then takes the
                // HpCur from the damage message.
                FlyText(b.DmgPer != 0 ? $"-{b.DmgPer}" : "", Color.cyan);
            }
            if (roleStateInfo != null)
                roleStateInfo.Hp = dmg.HpCur;
        }

        public void BuffEffectPlay(BattleDamage dmg)
        {
            foreach (var b in dmg.EffectBuff)
            {
                // Each buff's config and duration go to the manager, which plays the effect on
                // this role.
                var buff = extendOfConfig.GetConfigById<PlanTable.Buff>(b.Id);
                manager.SkillBuffEffect(buff, b.Long, this);
            }
        }

        public void Summon(Role target, int skillId)
        {
            var skill = ConfigManager.GetInstance().GetConfigById<PlanTable.Magic>(skillId);
            // Id 1 floats no skill name. Every other skill floats its name in green.
            if (skill.Id != 1)
                FlyText(skill.MagName, Color.green);
            var playHitEffect = new UnityAction(() =>
            {
                if (target == null)
                    return;
                //特效
                var splits = skill.HitEffect.Split('#');
                var hitEffect = NodePool.Get(splits[0]);
                if (splits.Length == 2) hitEffect.localScale = Vector3.one * float.Parse(splits[1]);
                hitEffect.position = target.transform.position;
                // The node goes back to the pool once the particle system's play length has
                // passed.
                UIManager.GetInstance().NewTask(Utils.GetParticleSystemPlayLongMills(hitEffect), () =>
                {
                    NodePool.Put(hitEffect);
                });
            });
            playHitEffect.Invoke();
        }

        public void FlyText(string line, Color color)
        {
            if (!dmgTextSwitch || manager.mute)
                return;
            var hitText = manager.GetHitText();
            hitText.text = line;
            hitText.color = color;
            var oldPos = transform.localPosition;
            hitText.transform.localPosition = oldPos;
            // The integer Random.Range excludes its maximum. y drops 0 to 49 units, and x shifts
            // between -50 and +49.
            var y = oldPos.y - UnityEngine.Random.Range(0, 50);
            var x = oldPos.x - 50 + UnityEngine.Random.Range(0, 100);
            var duration = 1;
            hitText.transform.DOLocalMoveX(x, duration);
            hitText.DOFade(0.001f, 0.1f * duration).SetDelay(0.9f * duration);
            hitText.transform.DOShakeRotation(0.2f * duration, 90, 10, 90, true);
            // The text rises 20 units in 0.2s, then moves to the random y plus 20 by 1.0s, fading
            // out during the last 0.1s. For example, with oldPos.y 100 and a drop of 30, it
            // reaches 120 and then 90. It is then handed back to the manager.
            hitText.transform.DOLocalMoveY(oldPos.y + 20, 0.2f * duration).OnComplete(() =>
            {
                hitText.transform.DOLocalMoveY(y + 20, 0.8f * duration).OnComplete(() =>
                {
                    manager.PutHitText(hitText);
                });
            });

        }
    }

}
