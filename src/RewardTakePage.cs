/*
 * Builds the reward panel's two tab toggles, daily sign-in and seven-day opening. Each toggle
 * switches its own child panel on or off as its value changes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PlanTable;

/// <summary>
/// 领取奖励面板
/// </summary>
public class RewardTakePage : MonoBehaviour
{
	private void Awake()
	{
		Transform btnGroup = transform.Find("btnGroup");
		int oldIndex = 0;
		Utils.ReloadViewListWithOldChild(btnGroup, ref oldIndex, (Transform child) =>
		{
			Utils.Find<Text>(child, "Text").text = "每日签到";
			child.GetComponent<Toggle>().onValueChanged.AddListener((val) =>
			{
				transform.Find("signSys").gameObject.SetActive(val);
			});
		});
		Utils.ReloadViewListWithOldChild(btnGroup, ref oldIndex, (Transform child) =>
		{
			Utils.Find<Text>(child, "Text").text = "开服七天";
			child.GetComponent<Toggle>().onValueChanged.AddListener((val) =>
			{
				transform.Find("sevenDay").gameObject.SetActive(val);
			});
		});
		// Turning the first toggle on shows the sign-in panel at start.
		btnGroup.GetChild(0).GetComponent<Toggle>().isOn = true;
	}
}
