/*
 * Shows one mail, chosen by UID, in a popup panel. Each time the panel is enabled it looks the
 * mail up in ServerData and fills in the title, body, attachment slots and expiry text, then sets
 * the claim button's colour and clickability. Clicking the claim button asks LogicService to take
 * this mail's reward. The callback updates the local mail, redraws the panel, and raises the
 * mail-changed event and the unread red-dot refresh. UID must be set before the panel is enabled.
 */
using LogicSer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MailPage : MonoBehaviour
{
	private Transform itemList;

	private Mail _mailData;

	private Image _getAppendButton;
	private Image takeMailBtn;
	private Text takeBtnText;

	public string UID { get; set; }

	private void Awake()
	{
		//item数量
		itemList = transform.Find("Mail/Text/AppendList/Viewport/Content");
		
		//领取附件按钮
		_getAppendButton = Utils.Find<Image>(transform, "GetAppend");
		Utils.ButtonEvent(_getAppendButton.gameObject, () =>
		{
			// _mailData is the mail loaded by the last Refresh, so a click needs a prior
			// successful lookup.
			if (UID == "" || _mailData.TakeReward)
			{
				return;
			}

			//领取按钮点击事件
			LogicService.GetInstance().TakeMailReward(res =>
			{
				// The local mail is marked only if the response lists this UID among the claimed
				// mails.
				if (res.MailUidList.Contains(UID))
				{
					_mailData.Read = true;
					_mailData.TakeReward = true;
				}

				Refresh();
				EventCenter.EM.Singleton.Invoke(EventCenter.EType.Mail_StateChanged, null);
				RedDot.RedDotManager.Singleton.NotifyHandler(RedDot.RedDotType.Mail_UnRead);
			}, new string[] { UID });
		});


		// This looks up the same "GetAppend" object as _getAppendButton, so hiding takeMailBtn
		// also hides the claim button.
		takeMailBtn = Utils.Find<Image>(transform, "GetAppend");
		takeBtnText = Utils.Find<Text>(transform, "GetAppend/Text");
		Utils.ButtonEvent(transform.Find("Close"), () => { gameObject.SetActive(false); });
	}

	/// <summary>
	/// Refresh runs on every enable, so reopening the panel with a new UID shows the new mail.
	/// </summary>
	private void OnEnable()
	{
		Refresh();
	}


	private void Refresh()
	{
		if (UID == "")
		{
			return;
		}

		_mailData = ServerData.FindMail(UID);

		if (_mailData == null)
		{
			return;
		}

		//时间
		var dateTime = System.DateTime.Now;
		// EndTime is compared in seconds since the epoch, and the epoch is converted to local time
		// to match DateTime.Now. If EndTime is 90000 and now is 86400 seconds past the epoch,
		// remainingSeconds is 3600.
		var dateTimeStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		var timeSpan = dateTime - dateTimeStart;
		var remainingSeconds = System.Convert.ToInt64(_mailData.EndTime - timeSpan.TotalSeconds);

		//标题
		Utils.Find<Text>(transform, "Mail/Title").text = _mailData.Title;
		
		//内容
		Utils.Find<Text>(transform, "Mail/Text/Viewport/Content/Text").text = _mailData.Msg;

		//item数量
		if (_mailData.ItemList.Count > 0)
		{
			transform.Find("Mail/Text/AppendList").gameObject.SetActive(true);
			var index = 0;
			Utils.CloseAllChild(itemList);
			foreach (var item in _mailData.ItemList)
			{
				// The slots are hidden first; the index counter is shared across iterations so each
				// attachment reuses or creates the next child slot under itemList.
				Utils.ReloadViewListWithOldChild(itemList, ref index, ResourcesLoader.getItemSlotPrefab(),
					child => { child.GetComponent<ItemSlot>().Show(item.ItemId, item.Count); });
			}
		}
		else
		{
			transform.Find("Mail/Text/AppendList").gameObject.SetActive(false);
		}
		
		
		//领取附件按钮
		_getAppendButton.gameObject.SetActive(!_mailData.TakeReward);


		//邮件有效期剩余时间
		if (remainingSeconds > 0)
			Utils.Find<Text>(transform, "Mail/Time").text = "有效时长：" + Utils.GetDay(remainingSeconds);
		else
			Utils.Find<Text>(transform, "Mail/Time").text = "已过期，下次登录时自动<color=#C33535>删除</color>";

		// The button is only blue, enabled and shown when the mail is unexpired, has attachments
		// and is not yet claimed. Every other case greys it out, disables it and hides it.
		if (remainingSeconds > 0)
		{
			if (_mailData.ItemList.Count > 0)
			{
				if (_mailData.TakeReward)
				{
					//领取过后
					_getAppendButton.color = new Color(0.7f, 0.7f, 0.7f);
					Extend.SetRedDotOff(_getAppendButton.transform);
					_getAppendButton.GetComponent<Button>().enabled = false;
					takeMailBtn.gameObject.SetActive(false);
				}
				else
				{
					//未过期且未领取过时
					_getAppendButton.color = new Color(0.3f, 0.55f, 0.68f);
					takeBtnText.text = "领取附件";
					_getAppendButton.GetComponent<Button>().enabled = true;
					takeMailBtn.gameObject.SetActive(true);
				}
			}
			else
			{
				//未过期且无附件时
				_getAppendButton.color = new Color(0.7f, 0.7f, 0.7f);
				Extend.SetRedDotOff(_getAppendButton.transform);
				_getAppendButton.GetComponent<Button>().enabled = false;
				takeMailBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			_getAppendButton.color = new Color(0.7f, 0.7f, 0.7f);
			_getAppendButton.GetComponent<Button>().enabled = false;
			takeMailBtn.gameObject.SetActive(false);
		}
	}
}
