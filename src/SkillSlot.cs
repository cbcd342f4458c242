/*
 * Displays one skill entry: name, description, cost and damage text, and either training progress
 * or a level-up button. Child references are looked up on the first Show; SetActiveSkill and SetOn
 * toggle the selection and on-position markers and need Show to have run first. The level-up
 * button fetches the next level's requirements and shows the needed items. On confirmation it
 * sends a level-up request, then raises the local level and redraws.
 */
using System.Collections.Generic;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;

public class SkillSlot:MonoBehaviour
{
    private Text skillName;
    private Text skillDesc;
    private Text skillProgress;
    private Text skillDamageText;
    private GameObject skillOn;
    private GameObject activeObj;
    private bool loaded;
    private Transform lvBtn;
    /// <summary>
    /// The loaded flag makes repeated Show calls resolve the child references only once.
    /// </summary>
    private void load()
    {
        if (loaded)
            return;
        loaded = true;
        skillName = Utils.Find<Text>(transform, "nameSlot/name");
        skillOn = transform.Find("nameSlot/skillOn").gameObject;
        skillDesc = Utils.Find<Text>(transform, "info/desc");
        lvBtn = transform.Find("info/lvup");
        activeObj = transform.Find("set").gameObject;
        skillProgress = Utils.Find<Text>(transform, "info/progress");
        skillDamageText = Utils.Find<Text>(transform, "info/damageInfo");
    }

    public void SetActiveSkill(bool a)
    {
        activeObj.SetActive(a);
    }

    public void Show(SkillInfo info)
    {
        load();
        var cnf = extendOfConfig.GetConfigById<Magic>(info.SkillId);
        // LvTrain is a '#'-separated list indexed by level: at level 1 with '100#300#600', the
        // text shows CurExp, '/' and 300 on three lines.
        var progress=cnf.LvTrain.Split('#');
        // Levels below 3 show experience progress; from level 3 on, the level-up button replaces
        // the progress text.
        if (info.Level < 3)
        {
            skillProgress.gameObject.SetActive(true);
            lvBtn.gameObject.SetActive(false);
            skillProgress.text = string.Format("{0}\n/\n{1}", info.CurExp, progress[info.Level]);
        }
        else
        {
           lvBtn.gameObject.SetActive(true);
           skillProgress.gameObject.SetActive(false);
        }
            
        
        
        skillName.text = cnf.MagName;
         skillDamageText.text = $"技能等级Lv.{info.Level}  \t耗蓝 {cnf.CostMp} 点\n";
        // The damage range is added only when SkillType and EffectType are both 1, and spans Power
        // to Power+FixPower: Power 120 and FixPower 30 give 120-150%.
        if (cnf.SkillType == 1 && cnf.EffectType == 1)
            skillDamageText.text +=
                $"技能基础伤害百分比{cnf.Power}-{cnf.FixPower+cnf.Power}%";
        
        LogicService logic = LogicService.GetInstance();
        Utils.ButtonEvent(lvBtn, () =>
        {
            // The table is queried with Level - 2, so level 3 asks for entry 1; a null result
            // shows a tip and stops.
            var levelUp = PlanTable.ConfigManager.GetInstance()
                .GetSkillLevelUpCnfByIdAndLv(cnf.Id, info.Level - 2);
            if (levelUp == null)
            {
                ExtentOfTips.Fly("技能无法继续升级");
                return;
            }
            var items = new List<LogicSer.Item>();
            foreach (var v in levelUp.LevelUpNeed)
            {
                // Each requirement reads 'itemId#count', so '2001#5' becomes item 2001 with count
                // 5; a part TryParse cannot read becomes 0.
                var parts =  v.Split('#');
                int.TryParse(parts[0], out var itemId);
                int.TryParse(parts[1], out var count);
                items.Add(new LogicSer.Item{ItemId = itemId,Count =count,ItemType = ItemShow.GetItemType(itemId)});
            }

            TipsManager.GetInstance()
                .ItemShowWindows(items, $"升级{cnf.MagName}至{info.Level + 1}需要下列道具",
                    () =>
                    {
                        logic.net.SendAndListen<ReqLevelUpSkill,ResLevelUpSkill>(MsgId.LevelUpSkill,req=>
                        {
                            req.SkillId = info.SkillId;},res=>
                            {
                                // After success the same SkillInfo object is changed and Show
                                // redraws this entry from it.
                                info.Level++;
                                Show(info);
                                ExtentOfTips.Fly("升级成功"); }, true);
                    }, () => { });
        });
        
        skillDesc.text = cnf.Info;
    }

    public void  SetOn( bool a)
    {
        skillOn.SetActive(a);
    }
}
