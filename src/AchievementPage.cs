/*
 * Lists one achievement per group. Awake buckets every configured achievement by Group, and each
 * enable requests progress from the server and rebuilds the list from the reply. Groups are walked
 * in ascending id order, and each shows its first achievement whose id is not in the taken list,
 * with progress looked up by the achievement's Type. A successful claim re-runs OnEnable to
 * refresh.
 */
using UnityEngine;
using System.Linq;
using PlanTable;
using System.Collections.Generic;
using LogicSer;
using UnityEngine.Events;

public class AchievementPage : MonoBehaviour
{
	Transform content;
	void Awake()
	{
		content = transform.Find("page/view/Content");
		Utils.CloseAllChild(content, false);

		foreach (var item in PlanTable.ConfigManager.GetInstance().GetConfigList<Achieve>())
		{
			if (achieve.ContainsKey(item.Group))
			{
				achieve[item.Group].Add(item);
			}
			else
			{
				achieve[item.Group] = new List<Achieve>() { item };
			}
		}
	}

	/// <summary>
	/// Static, so it outlives the page instance, and Awake appends to whatever lists it already
	/// holds.
	/// </summary>
	private static Dictionary<int, List<Achieve>> achieve = new Dictionary<int, List<PlanTable.Achieve>>();
	private void OnEnable()
	{
		Socket_Tcp conn = LogicService.GetInstance().net;

		conn.SendDataToServer<ReqAchievementData>(MsgId.AchievementData);

		// The first child is captured before any rebuild and serves as the row template.
		Transform prefab = content.GetChild(0);
		conn.RegistFunc<ResAchievementData>(MsgId.AchievementData, (ResAchievementData res) =>
		  {
			  if (res.Data == null)
				  return;

			  Utils.CloseAllChild(content, false);
			  int oldIndex = 0;
			  var takeMap = res.Data.TakedList.ToDictionary(key => key);
			  // Keys are Type alone when Val is empty, otherwise "Type#Val", so Type 3 with Val
			  // "7" gives "3#7". ToDictionary throws if two entries produce the same key.
			  var nameMap = res.Data.List.ToDictionary(key => key.Val == "" ? key.Type.ToString() : key.Type + "#" + key.Val);//属性名字映射
			  // Each callback is created on first use and then shared by every row that needs it.
			  UnityAction call1 = null;
			  UnityAction call2 = null;
			  int[] groupIds = achieve.Keys.ToArray();
			  System.Array.Sort(groupIds);
			  foreach (var key in groupIds)
			  {
				  foreach (var cnf in achieve[key])
				  {
					  // Walking a group stops at its first unclaimed achievement, so a group shows
					  // at most one row, and a group with everything taken shows none.
					  if (!takeMap.ContainsKey(cnf.Id))
					  {//未领取
						  Utils.ReloadViewListWithOldChild(content, oldIndex, prefab, (achieveSlot) =>
						   {
							   LogicSer.AchievementVal progress;
							   nameMap.TryGetValue(cnf.Type, out progress);
							   if (progress != null)
							   {
								   achieveSlot.GetComponent<AchieveSlot>().Show(cnf, progress.Count, call1 ?? (call1 = () =>
							     {
								     OnEnable();
							     }));
							   }
							   else
							   {
								   achieveSlot.GetComponent<AchieveSlot>().Show(cnf, 0, call2 ?? (call2 = () =>
							    {
								    OnEnable();
							    }));
							   }
						   });
						  // oldIndex advances only for rows actually shown, so shown rows fill
						  // consecutive children.
						  ++oldIndex;
						  break;
					  }
				  }
			  }
		  });
	}

}
