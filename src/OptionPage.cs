/*
 * Sets up the options panel in Awake. Buttons cover the rank board, GM panel, redeem code,
 * quitting, rewarded ads and red-packet sending. Sliders, toggles and a dropdown restore their
 * values from PlayerCache and write them back on every change. Network actions send a request and
 * register a reply handler under the same MsgId. Start then hides the GM button outside the
 * Windows editor unless the role's SdkName matches one literal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PlanTable;
using LogicSer;
using Item = PlanTable.Item;

public class OptionPage:MonoBehaviour
{
	void Awake(){
	// The button does nothing unless the role data's RankBtn flag is set.
	Utils.ButtonEvent(transform.Find("page/rankBtn"),()=>{
        if(!ServerData.GetRoleData().RankBtn){
            return;
        }
        // The rank view opens on its level board: the level button re-registers the level reply (Rank.Start sends the first request).
        Utils.Find<Button>(transform,"rank/page/btnGroup/lvBtn").onClick.Invoke();
        transform.Find("rank").gameObject.SetActive(true);
    });
        ConfigManager.GetInstance().GetConfigList<Item>();
        Utils.ButtonEvent(transform.Find("page/gm"),()=>{
            UIManager.OpenPanel(UIManager.UIType.GM);
        });
        Utils.ButtonEvent(transform.Find("page/cdKey/btn"),()=>{
            InputField val=Utils.Find<InputField>(transform,"page/cdKey/val");
            string key=val.text;
            // Empty codes and codes longer than 100 characters are rejected locally, so no request
            // is sent for them.
            if(string.IsNullOrEmpty(key)||key.Length>100){
                ExtentOfTips.Fly("无效激活码");
                return;
            }
            var net=LogicService.GetInstance().net;
            net.SendDataToServer<ReqCdKeyReward>(MsgId.CdKeyReward,(req)=>{
                req.Key=key;
            });
            // The reply's item list is first applied to ServerData through ReadItemChange, then
            // shown in a window.
            net.RegistFunc<ResCdKeyReward>(MsgId.CdKeyReward,(res)=>{
                ServerData.ReadItemChange(res.List);
                TipsManager.GetInstance().ItemShowWindows(res.List);
            });
            
        });
        Utils.ButtonEvent(transform.Find("page/exit"),()=>{
            ServerData.QuitGame();
        });
        Slider volume=Utils.Find<Slider>(transform,"page/closeSound/sound");
        volume.minValue=0f;
        volume.maxValue=1f;
        // Volume falls back to 1 when nothing is stored, which is the top of the slider's 0 to 1
        // range.
        AudioListener.volume=PlayerCache.HasKey("gameVolume")?PlayerCache.RestoreInUnity<float>("gameVolume"):1f;
        // The slider gets its value before the listener is attached, so restoring it does not
        // store the value again.
        volume.value=AudioListener.volume;
        volume.onValueChanged.AddListener((val)=>{
            AudioListener.volume=val;
            PlayerCache.StoreInUnity("gameVolume",val);
        });
        var closeDrop=transform.Find("page/closeDrop");
        // A missing key reads as true, and true is also written, so later reads find the key.
        bool isDrop=PlayerCache.HasKey("物品掉落")?PlayerCache.RestoreInUnity<bool>("物品掉落"):true;
        if(!PlayerCache.HasKey("物品掉落")){
            PlayerCache.StoreInUnity("物品掉落",true);
        }
        var switch_drop=Utils.Find<Toggle>(closeDrop,"switch/on");
        Utils.Find<Toggle>(closeDrop,"switch/off").isOn=!isDrop;
        // The listener is attached before isOn is set. If that assignment changes the toggle, it
        // fires and stores the same value again.
        switch_drop.onValueChanged.AddListener((val)=>{
            PlayerCache.StoreInUnity("物品掉落",val);
        });
        switch_drop.isOn=isDrop;
        if(!PlayerCache.HasKey("skillEffect")){
            PlayerCache.StoreInUnity("skillEffect",true);
        }
        var skillEffect=transform.Find("page/closeSkillEffect");
        bool isSE=PlayerCache.HasKey("skillEffect")?PlayerCache.RestoreInUnity<bool>("skillEffect"):true;
        var switch_SE=Utils.Find<Toggle>(skillEffect,"switch/on");
        switch_SE.onValueChanged.AddListener((val)=>{
            PlayerCache.StoreInUnity("skillEffect",val);
        });
        switch_SE.isOn=isSE;
        Utils.Find<Toggle>(skillEffect,"switch/off").isOn=!isSE;
        if(!PlayerCache.HasKey("dmgTextBtn")){
            PlayerCache.StoreInUnity("dmgTextBtn",true);
        }
        var dmgText=transform.Find("page/closeDmageText");
        bool isDT=PlayerCache.HasKey("dmgTextBtn")?PlayerCache.RestoreInUnity<bool>("dmgTextBtn"):true;
        var switch_DT=Utils.Find<Toggle>(dmgText,"switch/on");
        // Game.Role.dmgTextSwitch takes the stored value at startup; the listener keeps it in step
        // afterwards.
        Game.Role.dmgTextSwitch=isDT;
        switch_DT.onValueChanged.AddListener((val)=>{
            PlayerCache.StoreInUnity("dmgTextBtn",val);
            Game.Role.dmgTextSwitch=val;
        });
        switch_DT.isOn=isDT;
        Utils.Find<Toggle>(dmgText,"switch/off").isOn=!isDT;

        var auto=transform.Find("page/autoRedCard");
        // Unlike the other switches, there is no HasKey check or default write here. The value
        // comes straight from RestoreInUnity.
        bool isAuto=PlayerCache.RestoreInUnity<bool>("autoRedCard");
        var switch_auto=Utils.Find<Toggle>(auto,"switch/on");
        switch_auto.onValueChanged.AddListener((val)=>{
            PlayerCache.StoreInUnity("autoRedCard",val);
        });
        switch_auto.isOn=isAuto;
        Utils.Find<Toggle>(auto,"switch/off").isOn=!isAuto;
        if(!PlayerCache.HasKey("自动反击")){
            PlayerCache.StoreInUnity("自动反击",true);
        }
        var auto_atk=transform.Find("page/autoAttack");
        bool isAuto_Atk=PlayerCache.HasKey("自动反击")?PlayerCache.RestoreInUnity<bool>("自动反击"):true;
        var Switch_atk=Utils.Find<Toggle>(auto_atk,"switch/on");
        Switch_atk.onValueChanged.AddListener((val)=>{
            PlayerCache.StoreInUnity("自动反击",val);
        });
        Switch_atk.isOn=isAuto_Atk;
        Utils.Find<Toggle>(auto_atk,"switch/off").isOn=!isAuto_Atk;

        // Options are appended in this order, so the first is index 0 and the second is index 1.
        var quality=Utils.Find<Dropdown>(transform,"page/qualitySetting/dropDown");
        quality.AddOptions(new List<Dropdown.OptionData>(){new Dropdown.OptionData(){text="流畅模式"},new Dropdown.OptionData(){text="省电模式"}
        });
        // Index 0 selects quality level 5 at 60 fps. Any other index selects level 1 at 30 fps.
        // For example, a stored 1 gives level 1 and 30 fps.
        UnityAction<int> quaSet=(lv)=>{
            if(lv==0){
                QualitySettings.SetQualityLevel(5);
                Application.targetFrameRate = 60; 
            }else{
                QualitySettings.SetQualityLevel(1);
                Application.targetFrameRate = 30; 
            }
        };
        // The stored level is applied and shown before the listener exists, so startup does not
        // write it back.
        int lev=PlayerCache.RestoreInUnity<int>("qualitySet");
        quaSet(lev);
        quality.value=lev;
        quality.onValueChanged.AddListener((val)=>{
            PlayerCache.StoreInUnity("qualitySet",val);
            quaSet(val);
        });
        // When the ZeroTime_Out event fires, the local ad counter resets to 5, matching the
        // five-per-day limit in the confirm text.
        EventCenter.EM.Singleton.Add(EventCenter.EType.ZeroTime_Out,(_)=>{
                ServerData.GetRoleData().LeftGoldAdTimes=5;
            });
        Utils.ButtonEvent(transform.Find("page/adBtn"),()=>{
            var role=ServerData.GetRoleData();
            // With zero or fewer remaining views, the ad is never offered.
            if(role.LeftGoldAdTimes<=0){
                ExtentOfTips.Fly("次数不足");
                return;
            }
            ExtentOfTips.Confirm("一天可以看五次广告,每次获得50元宝\n广告观看时间必须超过15秒才能领取奖励",()=>{
                UIManager.GetInstance().GetAd((mills)=>{
                    // The GetAd callback reports watch time in milliseconds. Under 15000 (15 s),
                    // no request is sent. The counter drops only when the server reply arrives.
                    if(mills<15000){
                        ExtentOfTips.Alert("观看时间少于15秒，无法获取奖励");
                    }else{
                        LogicService.GetInstance().net.SendAndListen<ReqWatchAd,ResWatchAd>(MsgId.WatchAd,
                        (res)=>{role.LeftGoldAdTimes--;});
                    }
                },(err)=>{
                    ExtentOfTips.Alert(err);
                });
                
            });
            
        });
        // The background and the close button both hide the red-packet page. The three amount
        // buttons pass 10, 100 and 1000.
        var redPage=transform.Find("redSendPage");
        Utils.ButtonEvent(redPage.Find("bg"),()=>{
            redPage.gameObject.SetActive(false);
        });
        Utils.ButtonEvent(redPage.Find("page/close"),()=>{
            redPage.gameObject.SetActive(false);
        });
        Utils.ButtonEvent(transform.Find("page/hongbao"),()=>{
            redPage.gameObject.SetActive(true);
        });
        Utils.ButtonEvent(redPage.Find("page/ten"),()=>{
                sendHongBao(10);
            });
        Utils.ButtonEvent(redPage.Find("page/fivty"),()=>{
            sendHongBao(100);
        });
        Utils.ButtonEvent(redPage.Find("page/hundred"),()=>{
           sendHongBao(1000);
        });

	}

    /// <summary>
    /// Reads the greeting line and requires 1 to 50 characters. After confirmation it sends the
    /// line and amount, then registers a handler that shows a success tip.
    /// </summary>
    private  void sendHongBao(int cnt){
        var sendPage=transform.Find("redSendPage/page");
        var line=Utils.Find<InputField>(sendPage,"line").text;
        if(string.IsNullOrEmpty(line)){
            ExtentOfTips.Fly("请输入祝福语");
            return;
        }else if(line.Length>50){
            ExtentOfTips.Fly("写作文呢？兄弟？");
            return;
        }
        TipsManager.GetInstance().Confirm("大佬要发红包给全服兄弟们吗?",()=>{
            var net=LogicService.GetInstance().net;
    net.SendDataToServer<ReqSendRedProfit>(MsgId.SendRedProfit,(req)=>{req.Msg=line;req.Cnt=cnt;});
    net.RegistFunc<ResSendRedProfit>(MsgId.SendRedProfit,(res)=>{
            ExtentOfTips.Fly("发送成功");
    });
        });
    }
    /// <summary>
    /// In the Windows editor the GM button is left as it is. On other platforms it is hidden unless
    /// SdkName equals the literal checked below.
    /// </summary>
    void Start()
    {
        if(Application.platform!=RuntimePlatform.WindowsEditor){
        if(ServerData.GetRoleData().SdkName=="sdkuser01"){
            return;
        }else{
             transform.Find("page/gm").gameObject.SetActive(false);
        }
        }
    }
}
