/*
 * Runs the game's root UI. After login it shows a loading page, requests storage, collection and
 * mail data, and instantiates the battle, map, role, gameplay, option and GM pages into uiGroup,
 * wiring most of them to bottom-bar toggles. Pages are registered by UIType in a static
 * dictionary, so the static OpenPanel, ClosePanel and GetUI methods reach them without an
 * instance. A pair of counters tracks outstanding loads and fires a completion action once all
 * have reported. Timers started by NewTask and NewRoundTask wait on thread-pool tasks but only
 * enqueue callbacks, which LateUpdate then runs on the main thread.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;

using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Concurrent;
using System;
using LogicSer;
using Game;
using PlanTable;
using Task = System.Threading.Tasks.Task;

public class UIManager : MonoBehaviour
{
    public GameObject loadingPage;
    public Transform uiGroup;
    public Transform btnGroup;
    /// <summary>
    /// Number of loads registered through PlusPlusLoadingCnt; completeCnt counts the ones that have
    /// reported, and both are reset to zero when they meet.
    /// </summary>
    int loadingCnt;
    int completeCnt;
    /// <summary>
    /// Runs once when every registered load has completed, then is cleared so it cannot fire again
    /// until loadAllPage sets it anew.
    /// </summary>
    UnityAction completeLoading;
    /// <summary>
    /// Static registry of page objects by UIType; SetUI overwrites any earlier entry for the same
    /// type.
    /// </summary>
    static Dictionary<UIType, GameObject> uiList = new Dictionary<UIType, GameObject>();
    /// <summary>
    /// Keys of live repeating timers; removing a key ends that timer's loop.
    /// </summary>
    static ConcurrentDictionary<long, bool> roundTask = new ConcurrentDictionary<long, bool>();
    /// <summary>
    /// Callbacks produced on background tasks, waiting for LateUpdate to run them on the main
    /// thread.
    /// </summary>
    static ConcurrentQueue<UnityAction> listOfTask = new ConcurrentQueue<UnityAction>();
    /// <summary>
    /// Set after the first full load so later calls to loadAllPage only refresh server data and do
    /// not create pages or handlers again.
    /// </summary>
    bool loadedOnce;
    private static UIManager instance;
    public enum UIType
    {
        GamePlay,
        BattlePage,
        RolePackage,
        RolePage,
        HeroPage,
        ChatPage,
        MapPage,
        OptionPage,
        GM,
        Rank,
        TopUI,


    }
    /// <summary>
    /// Values are cast to int and used as config ids in GetSystemUnlockCnf.
    /// </summary>
    public enum SystemType
    {
        Instance = 2,
        EquipCollection = 3,
        Achievement = 4,
        Task = 5,
        GoldPick = 6,
        DiamondPick = 7,
        Chat = 9,
    }

    /// <summary>
    /// Builds a pool of click effects and plays one at the pointer position on every click on this
    /// object.
    /// </summary>
    void LoadClickEffect()
    {
        Transform clickPrefab = ResourcesLoader.LoadPrefab("click");
        Queue<Transform> queue = new Queue<Transform>();
        // Five effects are made up front and hidden; each one returns itself to the queue when its
        // animation completes.
        for (var i = 0; i < 5; i++)
        {
            var click = Instantiate(clickPrefab, transform);
            click.gameObject.SetActive(false);
            click.GetComponent<SrcAnimator>().OnComplete(() =>
            {
                click.gameObject.SetActive(false);
                queue.Enqueue(click);
            });
            queue.Enqueue(click);
        }


        Utils.OnEvent(transform, EventTriggerType.PointerClick, data =>
        {
            Transform click;
            if (queue.Count > 0)
            {
                click = queue.Dequeue();
                click.gameObject.SetActive(true);
            }
            else
            {
                // When all pooled effects are still playing, a new one is made. It starts active
                // and joins the pool after its first animation, so the pool grows to match the
                // busiest burst of clicks.
                click = Instantiate(clickPrefab, transform);
                click.GetComponent<SrcAnimator>().OnComplete(() =>
                 {
                     click.gameObject.SetActive(false);
                     queue.Enqueue(click);
                 });

            }

            // Moving the effect to the last sibling draws it above the other children.
            click.SetAsLastSibling();
            click.localPosition=Utils.CurClickPosition(this.GetComponent<RectTransform>());



        });
    }








    /// <summary>
    /// Finds the UI groups, keeps the screen from sleeping, sets the singleton returned by
    /// GetInstance, and opens the login prefab.
    /// </summary>
    private void Awake()
    {
        uiGroup = transform.Find("uiGroup");
        btnGroup = transform.Find("stateUI/bottomUI");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
        LoadClickEffect();
        Transform login = ResourcesLoader.LoadPrefab("login/login");
        GameObject.Instantiate(login, transform);
    }
    private void PlusPlusLoadingCnt()
    {
        loadingCnt++;
    }
    /// <summary>
    /// Advances the progress bar and fires completeLoading once the completed count reaches the
    /// registered count.
    /// </summary>
    private void CompleteOneLoading()
    {
        completeCnt++;
        var barval = Utils.Find<Image>(loadingPage.transform, "bar/val");
        barval.DOKill();
        // The denominator is padded by five, so with four registered loads the bar tweens through
        // 1/9, 2/9, 3/9 and 4/9 (about 0.44) before the counters reset.
        barval.DOFillAmount((float)completeCnt / (loadingCnt + 5), 0.2f);

        if (loadingCnt <= completeCnt)
        {
            completeLoading?.Invoke();
            completeLoading = null;
            completeCnt = 0;
            loadingCnt = 0;
        }
    }

    public void StartLoadingPage()
    {
        StartCoroutine(loadAllPage());
    }
    /// <summary>
    /// Logs in to the server. A new character is sent to the create-role prefab. An existing one
    /// has its role data stored, then the page loading and the chat service are started.
    /// </summary>
    public void EnterGame()
    {
        loadingPage.SetActive(true);
        loadingPage.transform.SetAsLastSibling();
        LogicService.GetInstance().LoginToSer(res =>
         {
             //第一次进来
             if (res.IsNewHuman)
             {
                 ResourcesLoader.Load<GameObject>("prefab/createRole/createRole", obj =>
                   {
                       Instantiate(obj, Utils.GetCanvas().transform).gameObject.SetActive(true);

                   });
             }
             //已登录了之前建好的角色
             else
             {
                 ServerData.SetRoleData(res.Info);

                 this.StartLoadingPage();
                 ChatService.GetInstance().StartServer();
             }



         });
    }
    /// <summary>
    /// Coroutine that registers three data requests as loads, sets the completion action, and, on
    /// the first run only, creates all pages with a frame yield between them.
    /// </summary>
    IEnumerator loadAllPage()
    {
        loadingPage.SetActive(true);
        loadingPage.transform.SetAsLastSibling();
        var config = ConfigManager.GetInstance();
        var barval = Utils.Find<Image>(loadingPage.transform, "bar/val");
        barval.fillAmount = 0f;

        var logic = LogicService.GetInstance();
        var net = logic.net;
        PlusPlusLoadingCnt();
        //仓库数据
        logic.net.SendAndListen<ReqGetStorageData, ResGetStorageData>(MsgId.GetStorageData, res =>
         {
             ServerData.SetStorageData(res.List.ToArray());


             CompleteOneLoading();
         });

        //图录
        PlusPlusLoadingCnt();
        net.SendAndListen<ReqEquipCollectionInfo, ResEquipCollectionInfo>(MsgId.EquipCollectionInfo, res =>
         {
             ServerData.ResEquipCollectionInfo = res;
             CompleteOneLoading();
         });
        PlusPlusLoadingCnt();
        net.SendAndListen<ReqMailList, ResMailList>(MsgId.MailList, res =>
          {
              ServerData.mailBox.Clear();
              ServerData.mailBox.AddRange(res.MailList);
              CompleteOneLoading();
          });


        // Set before the loadedOnce check so that reloads still enter the game when their three
        // requests finish.
        completeLoading = () =>
         {
             logic.EnterGame();
             loadingPage.SetActive(false);
         };

        if (loadedOnce)
            yield break;
        Transform hongbaopool = transform.Find("hongbaopool");//存放红包界面
        Transform hongbao = ResourcesLoader.LoadPrefab("redCard");
        // Each red-envelope notification spawns a card; clicking it sends a take request with the
        // notification's Uid and destroys the card when the reply arrives.
        net.RegistFunc<HongBaoNotify>(MsgId.HongBaoNotify, n =>
        {
            var newRed = Instantiate(hongbao, hongbaopool);
            newRed.localPosition = Vector2.zero;
            Utils.Find<Text>(newRed, "info/Viewport/Content/info").text = string.Format("{0}的{1}个红包\n大佬说:{2}", n.SendRoleName, n.Count, n.Msg);
            Utils.ButtonEvent(newRed, () =>
            {
                net.SendAndListen<ReqTakeRedProfit, ResTakeRedProfit>(MsgId.TakeRedProfit, req => { req.Uid = n.Uid; }, res =>
                {
                    Destroy(newRed.gameObject);
                });
            });
        });






        loadedOnce = true;
        // A fourth load for the first run, matched by the CompleteOneLoading call after the pages
        // are scheduled, so completion waits for that point as well as the three server replies.
        PlusPlusLoadingCnt();
        ResourcesLoader.Load<GameObject>("prefab/item/itemShow", (ui) =>
        {
            Instantiate(ui, transform);
        });
        // Yielding one frame between pages spreads the instantiation cost over several frames.
        yield return null;

        Transform btnGroup = transform.Find("stateUI/bottomUI");
        ResourcesLoader.Load<GameObject>("prefab/battle/battlePage", (ui) =>
        {
            GameObject page = Instantiate(ui, uiGroup);

            // The battle page stays active (hide false) and is hidden by moving it off-screen
            // rather than deactivating it, so its battle keeps running while muted.
            SetUI(page, UIType.BattlePage, false);
            var toggle = Utils.Find<Toggle>(btnGroup, "battleBtn");
            // A new chat message puts a red dot on the battle button only while the battle page is
            // not selected.
            EventCenter.EM.Singleton.Add(EventCenter.EType.NewChat, t =>
            {
                if(!toggle.isOn)
                Extend.SetOnRedDot(toggle.transform,null);
            });
            toggle.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    Extend.SetRedDotOff(toggle.transform);
                    UIManager.Center(page.transform);
                    page.SetActive(true);
                    // Only the selected battle is unmuted, and Role.activeType follows it;
                    // switching away mutes it and moves the page off-screen.
                    BattleAreaManager.GetBattle(BattleType.MainBattle).mute = false;
                    Role.activeType = BattleType.MainBattle;
                }
                else
                {
                    BattleAreaManager.GetBattle(BattleType.MainBattle).mute = true;
                    UIManager.OutSide(page.transform);
                }

            });
        }, true);
        yield return null;
        ResourcesLoader.Load<GameObject>("prefab/map/mapPage", (ui) =>
        {
            SetUI(Instantiate(ui, uiGroup), UIType.MapPage);
            var mapBtn = Utils.Find<Toggle>(btnGroup, "mapBtn");
            //新邮件
            EventCenter.EM.Singleton.Add(EventCenter.EType.NewMail_Received, t =>
            {
                Extend.SetOnRedDot(mapBtn.transform, null);
            });
            //邮件未领
            if (ServerData.HaveNotTakeMail())
            {
                Extend.SetOnRedDot(mapBtn.transform, null);
            }
            mapBtn.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    OpenPanel(UIType.MapPage);
                    Extend.SetRedDotOff(mapBtn.transform);
                }
                else
                {
                    // Closing the map restores the red dot if mail is still unclaimed, because
                    // opening it cleared the dot.
                    if (ServerData.HaveNotTakeMail())
                    {
                        Extend.SetOnRedDot(mapBtn.transform, null);
                    }
                    ClosePanel(UIType.MapPage);
                }
            });
        });
        yield return null;
        ResourcesLoader.Load<GameObject>("prefab/role/rolePage", (ui) =>
        {
            SetUI(Instantiate(ui, uiGroup), UIType.RolePage);

            var roleBtn = Utils.Find<Toggle>(btnGroup, "roleBtn");
            roleBtn.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    OpenPanel(UIType.RolePage);
                }
                else
                {
                    ClosePanel(UIType.RolePage);
                }
            });
        });
        yield return null;
        ResourcesLoader.Load<GameObject>("prefab/gamePlay/GamePlay", (ui) =>
        {
            GameObject page = Instantiate(ui, uiGroup);

            SetUI(page, UIType.GamePlay);
            var gamePlayBtn = Utils.Find<Toggle>(btnGroup, "missionBtn");
            gamePlayBtn.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    BattleAreaManager.GetBattle(BattleType.InstanceBattle).mute = false;
                    UIManager.Center(page.transform);
                    page.SetActive(true);
                    Role.activeType = BattleType.InstanceBattle;
                    //副本界面请求
                    net.SendAndListen<ReqGameInstanceData, ResGameInstanceData>(MsgId.GameInstanceData, res =>
                    {
                        InstancePage.resData = res;
                    });
                }
                else
                {
                    BattleAreaManager.GetBattle(BattleType.InstanceBattle).mute = true;
                    UIManager.OutSide(page.transform);
                }
            });
        });
        yield return null;
        ResourcesLoader.Load<GameObject>("prefab/option/option", (ui) =>
        {
            SetUI(Instantiate(ui, uiGroup), UIType.OptionPage);
            var toggle = Utils.Find<Toggle>(btnGroup, "optionBtn");
            toggle.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    OpenPanel(UIType.OptionPage);
                }
                else
                {
                    ClosePanel(UIType.OptionPage);
                }
            });
        });
        yield return null;
        // The GM page is registered hidden with no bottom-bar toggle, so it opens only through
        // OpenPanel or GetUI.
        ResourcesLoader.Load<GameObject>("prefab/gm/gm", (ui) =>
        {
            SetUI(Instantiate(ui, uiGroup), UIType.GM);

        });

        yield return null;
        // The coroutine does not wait for the page load callbacks before counting this step as
        // done.
        CompleteOneLoading();

        //离线奖励
        net.SendAndListen<ReqOfflineReward, ResOfflineReward>(MsgId.OfflineReward, res =>
         {
           TipsManager.GetInstance().ItemShowWindows(res.List,"挂机时长"+res.Long.GetDay(),()=>
           {
               ServerData.ReadItemChange(res.List);

           });
         });



    }

    private PlanTable.SystemUnlock GetSystemUnlockCnf(UIManager.SystemType tp)
    {
        return extendOfConfig.GetConfigById<PlanTable.SystemUnlock>((int)tp);
    }
    /// <summary>
    /// Returns a gate for a feature button. If the role level is below OpenCross, the node is shown
    /// locked (and hidden when lockDisable is set), and a LevelUp listener unlocks it once, with a
    /// tip. Calling the returned function shows UnlockDesc and returns false while the level is too
    /// low; otherwise it clears the lock and returns true.
    /// </summary>
    public Func<bool> CheckUnlockSystem(Transform node, UIManager.SystemType tp, bool lockDisable = false)
    {
        PlanTable.SystemUnlock unlockCnf = GetSystemUnlockCnf(tp);
        var acc = ServerData.GetRoleData();
        if (acc.Level < unlockCnf.OpenCross)
        {
            Extend.SetOnLock(node);
            if(lockDisable)
            {
                node.gameObject.SetActive(false);
            }
            bool locked = true;
            EventCenter.EM.Singleton.Add(EventCenter.EType.LevelUp, t =>
            {
                // The flag makes the unlock tip fire only on the first level-up that reaches
                // OpenCross, not on every later one.
                if (!locked) return;
                if (acc.Level >= unlockCnf.OpenCross)
                {
                    locked = false;
                    Extend.SetLockOff(node);
                    if (!node.gameObject.activeSelf)
                        node.gameObject.SetActive(true);
                    ExtentOfTips.Fly(unlockCnf.name + "已解锁", Color.yellow);
                }
            });

        }
        return new Func<bool>(() =>
        {
            if (acc.Level < unlockCnf.OpenCross)
            {
                ExtentOfTips.Fly(unlockCnf.UnlockDesc);
                return false;
            }
            Extend.SetLockOff(node);
            return true;
        });
    }


    /// <summary>
    /// Loads a full-screen video ad and shows it when loading succeeds, forwarding the completion
    /// and error callbacks; the third callback is left empty.
    /// </summary>
    public void GetAd(UnityAction<int> complete, UnityAction<string> error)
    {
        VideoAd full = this.GetComponent<VideoAd>();
        full.LoadFullScreenVideoAd(() => full.ShowFullScreenVideoAd(), complete, () => { }, error);
    }





    void Start()
    {
   
        Tencent.GDT.GDTSDKManager.Init();//广点通
    }
    public static UIManager GetInstance()
    {
        return instance;
    }
    //use when some UI params changed
    public static void SetUI(GameObject obj, UIType type_, bool hide =true)
    { 
        uiList[type_] = obj;
        if(hide)
        obj.SetActive(false);
    }


    public static void OpenPanel(UIType type_)
    {
        // The entry animation plays only when the page is not already active in the hierarchy, so
        // repeated opens do not restart it. A type that was never registered just logs an error.
        uiList.TryGetValue(type_, out GameObject obj);
        if (obj != null)
        {
            if (!obj.activeInHierarchy)
            {
                obj.SetActive(true);
                Utils.UIAnimation(obj.transform, 0.3f);
            }
        }
        else
        {
            Debug.LogError("ui not found ");
        }

    }
    public static void ClosePanel(UIType ui)
    {
        uiList.TryGetValue(ui, out GameObject obj);
        if (obj != null)
        {
            obj.SetActive(false);
        }
        else
        {
            Debug.LogError("ui not found ");
        }
    }

    /// <summary>
    /// Hides a page without deactivating it by placing it at twice the screen size; on a 1920x1080
    /// screen that is (3840, 2160).
    /// </summary>
    public static void OutSide(Transform obj)
    {
        obj.localPosition = new Vector3(Screen.width * 2, Screen.height * 2, 0);
    }

    public static void Center(Transform obj)
    {
        obj.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Returns null when the type is not registered or the page lacks a component of type T.
    /// </summary>
    public static T GetUI<T>(UIType tp) where T : UnityEngine.Object
    {
        uiList.TryGetValue(tp, out GameObject obj);
        if (obj != null)
        {
            return obj.GetComponent<T>();
        }
        return null;
    }


    public static GameObject GetUI(UIType tp)
    {
        uiList.TryGetValue(tp, out GameObject obj);
        return obj;
    }


    //waitMills:delay    call:callback
    public void NewTask(long waitMills, UnityAction call)
    {
        Task.Run(async () =>
        {
            await Task.Delay((int)waitMills);
            listOfTask.Enqueue(call);
        });
    }

    //gap :gap     call: continuous-callback -> return taskKey
    public void NewRoundTask(int gap, UnityAction<long> call)
    {
        // The static counter is incremented before it is used, so the first key is 1 and each
        // timer gets its own key.
        key++;
        long taskKey = key;
        roundTask.TryAdd(taskKey, true);
        Task.Run(async () =>
        {
            // The loop stops only after DelRoundTask removes the key. The key is checked after
            // each delay, so one more call can still be queued after removal. roundTask is read here
            // and changed on the main thread, so it is a ConcurrentDictionary.
            do
            {
                await Task.Delay(gap);
                listOfTask.Enqueue(() =>
                {
                    call?.Invoke(taskKey);
                });
            }
            while (roundTask.ContainsKey(taskKey));
        });
    }

    /// <summary>
    /// A key that is not present is ignored.
    /// </summary>
    public void DelRoundTask(long key)
    {
        if (roundTask.ContainsKey(key))
            roundTask.TryRemove(key, out _);
    }

    static long key;
    void LateUpdate()
    {
        // Holding Escape calls ServerData.QuitGame on every frame the key is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            ServerData.QuitGame();
        }
        // Drains every queued callback in the same frame, including any added while the loop runs,
        // so all timer callbacks run on the main thread.
        while (listOfTask.Count > 0)
        {
            listOfTask.TryDequeue(out UnityAction fun);
            fun?.Invoke();
        }
    }
}
