/*
 * Shows one row of a monster collection reward table: the tier the player is working toward, the
 * kill progress toward it, and that tier's rewards. Tapping the row claims the tier once there are
 * enough kills. Show receives the kill count, the number of rewards already taken and the
 * monster's ordered tier list. It picks the current tier and either fills the texts or hides the
 * row when no tier is left. A successful claim runs the caller's ResCall.
 */
using System;
using System.Collections.Generic;
using Unity.Scripts.Service;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TujianSlot : MonoBehaviour
{
    private Text monName;
    private Text need;
    private Text reward;
    /// <summary>
    /// Guards load so the text lookups run once, on the first Show.
    /// </summary>
    private bool loaded = false;
    void load()
    {
        if (loaded)
            return;
        loaded = true;
        monName = transform.Find<Text>("monName");
        need = transform.Find<Text>("need");
        reward = transform.Find<Text>("reward");
    }
    /// <summary>
    /// takenCnt picks the tier: the first entry whose RewardNeed is above it is current. With needs
    /// 10, 50, 100 and takenCnt 50, the 100 tier is shown.
    /// </summary>
    public void Show(int killCnt, int takenCnt, string monName, UnityAction ResCall, List<PlanTable.TujianShow> showListTmp)
    {
        load();
        gameObject.SetActive(true);
        // This parameter shadows the monName field: this.monName is the Text, while the local
        // string is used only in the need line.
        monName = monName.replaceAllDigit();
        PlanTable.TujianShow CurCnf = null;
        // A null tier list hides the row.
        if (showListTmp == null)
        {
            gameObject.SetActive(false);
            return;
        }
        PlanTable.TujianShow lastShowedCnf = null;
        foreach (var handleCnf in showListTmp)
        {
            if (takenCnt < handleCnf.RewardNeed)
            {
                CurCnf = handleCnf;
                break;
            }
            else
            {
                lastShowedCnf = handleCnf;
            }
        }

        UnityAction<PlanTable.TujianShow> showName = (thisCnf) => {
            this.monName.text = thisCnf.ShowName;
        };
        // No tier left above takenCnt: the row shows the last passed tier's name, then hides
        // itself. An empty list returns without touching the texts.
        if (CurCnf == null)
        {
            if (showListTmp.Count > 0)
            {
                CurCnf = showListTmp[0];
                showName(lastShowedCnf);
                need.text = "已结束".ColorText("red");
                reward.text = "";
                gameObject.SetActive(false);
            }
            return;
        }
        showName(CurCnf);
        // The text is green once kills reach the tier's need and red before that, so 120/100 is
        // green and 80/100 is red.
        need.text = $"{monName}\n{killCnt}/{CurCnf.RewardNeed}击杀".ColorText(killCnt >= CurCnf.RewardNeed ? "green" : "red");
        Utils.ButtonEvent(transform, () =>
        {
            // killCnt and CurCnf are captured when Show runs, so a tap checks the counts from that
            // call until Show is called again.
            if (killCnt >= CurCnf.RewardNeed)
            {
                var socket = LogicService.GetInstance().net;
                socket.SendDataToServer<LogicSer.ReqTujianRewardTake>(LogicSer.MsgId.TujianRewardTake, (req) =>
                {
                    req.MonName = CurCnf.MonName;
                }, false);
                socket.RegistFunc<LogicSer.ResTujianRewardTake>(LogicSer.MsgId.TujianRewardTake, (res) =>
                {
                    // The caller's refresh runs only after the server answers the claim.
                    ResCall.Invoke();

                });
            }else
            {
                ExtentOfTips.Fly("击杀数不足");
            }
        });
        reward.text = $"奖励内容:\n";
        foreach (var rewardItemInfo in CurCnf.Reward)
        {
            var infos = rewardItemInfo.Split('#');
            // An entry of the form "a#b" becomes "a*b", and any other shape adds an empty line.
            reward.text += (infos.Length==2? $"{ infos[0]}*{infos[1]}":"") + "\n";
        }
        if (CurCnf.RewardAttribute != null && CurCnf.RewardAttribute.Count > 0)
        {
            {//属性增加
                var rewardAttr = new LogicSer.Attribute() { };
                foreach (var addAttr in CurCnf.RewardAttribute)
                {
                    // Each attribute entry is "type#value", and a part that does not parse counts
                    // as 0. Every entry is added into one Attribute before it is turned into text.
                    var addAttrInfo = addAttr.Split('#');
                    int attrType = 0;
                    int.TryParse(addAttrInfo[0], out attrType);
                    int val = 0;
                    int.TryParse(addAttrInfo[1], out val);
                    rewardAttr.Add(attrType, val);
                }
                reward.text += extendItemShowCell.GetAttributeText(rewardAttr);
            }


        }


    }


}
