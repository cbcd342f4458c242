using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using UnityEngine.UI;

public class TakePartPage : MonoBehaviour {
	private void OnEnable()
	{
		var prefab = ResourcesLoader.getItemSlotPrefab();
		var content = transform.Find("equipList/view/con");
		var data = ServerData.GetRoleData();
		int oldIndex = 0;
		var sellMap = new Dictionary<long, bool>();
		Utils.CloseAllChild(content, false);
		// Highest-value items are listed first.
		foreach (var item in data.Package.Items.OrderByDescending(c => c.ItemPoint()))
		{
			// Only item types below 15 with four stars or more are listed, and all start selected
			// for dismantling.
			if ((int)item.ItemType < 15 && item.Star >= 4)
			{
				sellMap[item.ItemUUID] = true;
				Utils.ReloadViewListWithOldChild(content, oldIndex, prefab, (child) =>
				{
					var slot = child.GetComponent<ItemSlot>();
					slot.Show(item);
					// The checked state lives in this closure and is mirrored into sellMap, which
					// holds only selected uids.
					bool ch = true;
					slot.SetCheck(ch);
					Utils.ButtonEvent(child, () =>
					{
						ch = !ch;
						slot.SetCheck(ch);
						if (ch)
						{
							sellMap[item.ItemUUID] = true;
						}
						else
						{
							if (sellMap.ContainsKey(item.ItemUUID))
							{
								sellMap.Remove(item.ItemUUID);
							}
						}
					});
				});
				oldIndex++;
			}
		}

		Utils.ButtonEvent(transform.Find("btn"), () =>
		{
			// An empty selection stops before the confirm dialog.
			if (sellMap.Count == 0)
			{
				ExtentOfTips.Fly("当前没有选择任何分解物品");
				return;
			}
			TipsManager.GetInstance().Confirm("是否确定拆解选中物品", () =>
			{
				var conn = LogicService.GetInstance().net;

				conn.SendDataToServer<LogicSer.ReqTakePartEquipRefine>(LogicSer.MsgId.TakePartEquipRefine, (LogicSer.ReqTakePartEquipRefine req) =>
				{
					req.ItemUid.AddRange(sellMap.Keys);
				});

				conn.RegistFunc<LogicSer.ResTakePartEquipRefine>(LogicSer.MsgId.TakePartEquipRefine, (LogicSer.ResTakePartEquipRefine res) =>
				{
					ServerData.ReadItemChange(res.List);
					// The page rebuilds after the package change is applied, so dismantled items
					// drop out of the list.
					OnEnable();
					TipsManager.GetInstance().ItemShowWindows(res.List, "分解获得");
				});
			});
		});
	}
}
