/*
 * Draws one mail row: the title, a marker shown once the mail is read, the remaining validity or
 * an expiry note, and the attachment label. Expired mail overrides the attachment state and turns
 * the label red. Otherwise, mail with items gets a claimed or pending suffix on its title.
 */
using System;
using DG.Tweening;
using LogicSer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


    public class MailEvent : UnityEvent<string>
    {
    }
    public class MailItem : MonoBehaviour
    {
        public void InitUI(Mail _mailData)
        {
            // On null input nothing is touched, so the row keeps whatever it showed before.
            if (_mailData == null)
            {
                return;
            }
            
            DateTime nowDate = DateTime.Now;
            DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan ts = nowDate - epoch;
            // This is the same epoch-seconds math as MailIsExpired, so both files agree on the
            // cutoff: remainingSeconds <= 0 means expired.
            long remainingSeconds = Convert.ToInt64(_mailData.EndTime - ts.TotalSeconds);

            Utils.Find<Text>(transform, "Title").text =_mailData.Title;
            transform.Find("taked").gameObject.SetActive(_mailData.Read);
            if (remainingSeconds > 0)
            {
                Utils.Find<Text>(transform, "Time").text = "有效时长：" + Utils.GetDay(remainingSeconds);
            }
            else
            {
                Utils.Find<Text>(transform, "Time").text = "已过期，下次登录时自动<color=#C33535>删除</color>";
            }

            //append UI init
            Text append = Utils.Find<Text>(transform, "Append");
            // With no items the label is hidden, but its text and color are still set below.
            append.gameObject.SetActive(_mailData.ItemList.Count > 0);
            if (remainingSeconds <= 0)
            {
                // Expiry takes precedence: this suffix replaces any claimed or pending marker, and
                // the label turns red even when the attachment was already taken.
                Utils.Find<Text>(transform, "Title").text = _mailData.Title + " <color=#C33535>已过期</color>";
                append.text = "已过期";
                append.color = Color.red;
            }
            else
            {
                append.text = "附件";
                // Valid mail without items keeps the plain title set earlier.
                if (_mailData.ItemList.Count > 0)
                {
                    if (_mailData.TakeReward)
                    {
                        Utils.Find<Text>(transform, "Title").text = _mailData.Title + " <color=#67AD2E>已领取</color>";
                        append.color = Color.gray;
                    }
                    else
                    {
                        Utils.Find<Text>(transform, "Title").text = _mailData.Title + " <color=#4C8DAE>待领取</color>";
                        append.color = Color.green;
                    }
                }
            }
        }
        
    }
