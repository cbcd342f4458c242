/*
 * Lists the mails held in ServerData.mailBox and offers two bulk actions: deleting removable mail
 * and claiming every open attachment. LoadMailList rebuilds the list on enable and whenever a
 * new-mail or mail-state event fires. Each rebuild also refills the two candidate lists through
 * FilterMailData and updates the red dot on both buttons. The button handlers work from those
 * cached lists, so they reflect the mailbox as of the last rebuild. After changing local data they
 * raise Mail_StateChanged, which rebuilds the list again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Google.Protobuf.Collections;
using LogicSer;
using RedDot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PlanTable;
public class MailBoxPage : MonoBehaviour
{
    private Transform mailInfoPage;
    private GameObject _mailBox;
    private Transform _delete;
    private Transform _get;
    
    //use to delete maill list
    private List<Mail> _canDeleteMailList = new List<Mail>();
    //use to receive maill list
    private List<Mail> _canReceiveMailList = new List<Mail>();
    
    public void Awake()
    {
        _mailBox = transform.Find("MailBox/Viewport/Content").gameObject;
        _delete = transform.Find("DeleteReaded");
        mailInfoPage = transform.Find("MailPage");
        Utils.ButtonEvent(_delete, DeleteReaded);

        _get = transform.Find("GetAll");
        Utils.ButtonEvent(_get, GetAllAppend);

        // These handlers reload the list even while the page is inactive; they are removed only
        // when the page is destroyed.
        EventCenter.EM.Singleton
            .Add(EventCenter.EType.NewMail_Received, OnNewMailReceived);
        EventCenter.EM.Singleton
            .Add(EventCenter.EType.Mail_StateChanged, OnMailStateChanged);
    }
    private void OnDestroy()
    {
        EventCenter.EM.Singleton.Remove(EventCenter.EType.NewMail_Received, OnNewMailReceived);
        EventCenter.EM.Singleton.Remove(EventCenter.EType.Mail_StateChanged, OnMailStateChanged);
    }
    private void OnEnable()
    {
        LoadMailList();
    }

    // on new server push mail
    private void OnNewMailReceived(EventCenter.EventArgs args)
    {
        LoadMailList();
    }
    private void OnMailStateChanged(EventCenter.EventArgs args)
    {
        LoadMailList();
    }

    private void LoadMailList()
    {
        int index = 0;
        Utils.CloseAllChild(_mailBox.transform);
        // This iterates the live server mailbox, and each row's click handler captures its own
        // mail object, so later changes to that object show on the next rebuild.
        foreach (Mail mail in ServerData.mailBox)
        {
            Utils.ReloadViewListWithOldChild(_mailBox.transform, ref index, child =>
            {
                var mailItem = child.GetComponent<MailItem>();
                mailItem.InitUI(mail);
                Utils.ButtonEvent(child, ()=>
                {
                    mailItem.InitUI(mail);
                    // The read state is reported only for unread mail; the local flag is set and
                    // the list rebuilt only inside the server reply callback.
                    if (!mail.Read)
                    {
                        LogicService.GetInstance().ReadMail(res =>
                        {
                            mail.Read = true;
                            EventCenter.EM.Singleton.Invoke(EventCenter.EType.Mail_StateChanged);
                        },mail.MailId);
                    }
                    // The id is assigned before SetActive(true), so it is already in place when
                    // the detail page's enable code runs.
                    mailInfoPage.GetComponent<MailPage>().UID = mail.MailId;
                    mailInfoPage.gameObject.SetActive(true);
                });
            });
        }
        
        RefreshButton();
    }

    /// <summary>
    /// receiver,delete button show red dot notice
    /// </summary>
    private void RefreshButton()
    {
        // Both candidate lists are refreshed before their counts are read, so the red dots match
        // the current mailbox.
        FilterMailData();
        if (_canDeleteMailList.Count > 0)
        {
            _delete.SetOnRedDot();
        }
        else
        {
            _delete.SetRedDotOff();
        }

        if (_canReceiveMailList.Count > 0)
        {
            _get.SetOnRedDot();
        }
        else
        {
            _get.SetRedDotOff();
        }
    }
    
    /// <summary>
    /// filter mail data , judgment can delete or receiver
    /// </summary>
    private void FilterMailData()
    {
        _canDeleteMailList.Clear();
        _canReceiveMailList.Clear();
        foreach (Mail mail in ServerData.mailBox)
        {
            if (CanDelete(mail))
            {
                this._canDeleteMailList.Add(mail);
            }
            if (CanReceive(mail))
            {
                this._canReceiveMailList.Add(mail);
            }
        }
    }

    /// <summary>
    /// Mail can be deleted once it is read, unless it is still valid and holds an unclaimed
    /// attachment. Example: read, not expired, two items, not taken gives false; the same mail
    /// after expiry gives true; read mail with no items gives true.
    /// </summary>
    private bool CanDelete(Mail mail)
    {
        if (!mail.Read)
        {
            return false;
        }

        if (!MailIsExpired(mail))
        {
            if (mail.ItemList.Count > 0 && !mail.TakeReward)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Mail can be claimed only if it has items, they are not yet taken, and it has not expired;
    /// read state plays no part.
    /// </summary>
    private bool CanReceive(Mail mail)
    {
        if (mail.ItemList.Count == 0)
        {
            return false;
        }

        if (mail.TakeReward)
        {
            return false;
        }

        if (MailIsExpired(mail))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Local now minus the epoch shifted to local time yields seconds since the Unix epoch, which
    /// is compared with EndTime. Convert.ToInt64 rounds to the nearest whole number, so mail with
    /// under half a second left already counts as expired.
    /// </summary>
    private bool MailIsExpired(Mail mail)
    {
        DateTime now = DateTime.Now;
        DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        TimeSpan ts = now - epoch;
        long remainingSeconds = Convert.ToInt64(mail.EndTime - ts.TotalSeconds);
        return remainingSeconds <= 0;
    }

    /// <summary>
    /// Delete Mail
    /// </summary>
    private void DeleteReaded()
    {
        // This works from the list cached by the last rebuild, not a fresh scan of the mailbox.
        if (_canDeleteMailList.Count <= 0)
        {
            ExtentOfTips.Fly("没有已读邮件");
            return;
        }
        
        List<string> canDeleteList = new List<string>();
        foreach (Mail mail in _canDeleteMailList)
        {
            canDeleteList.Add(mail.MailId);
            // Each mail is removed locally before the request is sent, and the request passes no
            // callback, so the list updates at once whatever the server replies.
            ServerData.DeleteMail(mail.MailId);
        }
        LogicService.GetInstance().DeleteMail(null,canDeleteList.ToArray());

        EventCenter.EM.Singleton.Invoke(EventCenter.EType.Mail_StateChanged);
    }

    private Mail FindOldMail(List<Mail> oldMailList, string uid)
    {
        foreach (Mail mail in oldMailList)
        {
            if (mail.MailId == uid)
            {
                return mail;
            }
        }

        return null;
    }

    /// <summary>
    /// Get All append
    /// </summary>
    private void GetAllAppend()
    {
        if (_canReceiveMailList.Count <= 0)
        {
            ExtentOfTips.Fly("没有可以领取的附件");
            return;
        }
        
        List<string> canReceiveList = new List<string>();
        foreach (Mail mail in _canReceiveMailList)
        {
            canReceiveList.Add(mail.MailId);
        }
        
        // Only mails whose ids come back in MailUidList are marked read and claimed; any other
        // requested id stays as it was locally.
        LogicService.GetInstance().TakeMailReward((res) =>
        {
            foreach (var mail in ServerData.mailBox)
            {
                if (res.MailUidList.Contains(mail.MailId))
                {
                    mail.Read = true;
                    mail.TakeReward = true;
                }
            }
            
            EventCenter.EM.Singleton.Invoke(EventCenter.EType.Mail_StateChanged);
            // Claiming also marks mail as read, so the unread red dot is told to refresh.
            RedDotManager.Singleton.NotifyHandler(RedDotType.Mail_UnRead);
        },canReceiveList.ToArray());
    }
}
