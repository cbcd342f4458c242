/*
 * Fills one achievement row with its name, a reward line built from config strings, a progress
 * text and a claim button. The button shows only once progress reaches the target. The lowercase
 * awake is not called by Unity, so Show calls it itself, and the init flag makes the widget lookup
 * run once. Clicking claim sends the group to the server, and the caller's callback runs when the
 * reply arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using LogicSer;
using UnityEngine.Events;
using PlanTable;

public class AchieveSlot : MonoBehaviour
{
	private Text achieveName;
	private Text reward;
	private Text desc;
	private Transform takeBtn;

	private bool init;

	void awake()
	{
		if (init)
			return;
		init = true;

		achieveName = Utils.Find<Text>(transform, "name");
		reward = Utils.Find<Text>(transform, "reward");
		desc = Utils.Find<Text>(transform, "desc");
		takeBtn = transform.Find("takeBtn");
	}

	public void Show(Achieve cnf, long completeCnt, UnityAction call)
	{
		awake();

		if (cnf == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		achieveName.text = cnf.AchieveName;
		reward.text = "奖励内容:";
		foreach (var item in cnf.RewardItem)
		{
			// Each reward entry is "itemId#count", so "1001#5" appends item 1001's name followed
			// by " * 5". A failed parse leaves the id at 0.
			string[] parts = item.Split('#');
			int.TryParse(parts[0], out var id);
			var itemCnf = extendOfConfig.GetConfigById<PlanTable.Item>(id);
			reward.text += itemCnf.Name + " * " + parts[1] + "\t";
		}

		if (cnf.RewardAttribute != null && cnf.RewardAttribute.Count > 0)
		{
			LogicSer.Attribute attribute = new LogicSer.Attribute();
			foreach (var a in cnf.RewardAttribute)
			{
				// Attribute entries are "key#value" pairs, gathered into one Attribute so they are
				// rendered together as one extra line.
				string[] parts = a.Split('#');
				int.TryParse(parts[0], out var key);
				int.TryParse(parts[1], out var val);
				attribute.Add(key, val);
			}
			reward.text += "\n" + attribute.GetAttributeText();

		}

		desc.text = string.Format("{0}({1}/{2})", cnf.CompleteDesc, completeCnt, cnf.Count);
		// With cnf.Count 10, progress of 10 or more shows the button and 9 hides it.
		if (completeCnt >= cnf.Count)
		{
			takeBtn.gameObject.SetActive(true);
			Utils.ButtonEvent(takeBtn, () =>
			{
				var conn = LogicService.GetInstance().net;
				conn.SendDataToServer<ReqTakeAchievementReward>(MsgId.TakeAchievementReward, (ReqTakeAchievementReward req) =>
				{
					// Only the group id is sent, not the achievement id.
					req.GId = cnf.Group;
				});

				conn.RegistFunc<ResTakeAchievementReward>(MsgId.TakeAchievementReward, (ResTakeAchievementReward res) =>
				{
					call();
				});
			});
		}
		else
		{
			takeBtn.gameObject.SetActive(false);
		}
	}
}
