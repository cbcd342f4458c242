/*
 * Lists the role's dismantlable equipment, highest ItemPoint first, and lets the player toggle
 * each entry before confirming. Selected uids collect in selectedMap, which the confirm button
 * sends to the server. On reply, the item changes are applied locally, OnEnable rebuilds the list
 * and the gains are shown.
 */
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
		// Created fresh on each enable, so selections do not carry over after a rebuild.
		var selectedMap = new Dictionary<long, bool>();
		Utils.CloseAllChild(content, false);
		foreach (var item in data.Package.Items.OrderByDescending(c => c.ItemPoint()))
		{
			// Only equipment (types below ItemTypeRecoverRock) with four stars or more is listed, and
			// all of it starts selected for dismantling.
			if (item.ItemType < LogicSer.EquipType.ItemTypeRecoverRock && item.Star >= 4)
			{
				selectedMap[item.ItemUUID] = true;
				Utils.ReloadViewListWithOldChild(content, oldIndex, prefab, (child) =>
				{
					var slot = child.GetComponent<ItemSlot>();
					slot.Show(item);
					// The checked state lives in this closure and is mirrored into selectedMap, which
					// holds only selected uids.
					bool isChecked = true;
					slot.SetCheck(isChecked);
					Utils.ButtonEvent(child, () =>
					{
						isChecked = !isChecked;
						slot.SetCheck(isChecked);
						if (isChecked)
						{
							selectedMap[item.ItemUUID] = true;
						}
						else
						{
							if (selectedMap.ContainsKey(item.ItemUUID))
							{
								selectedMap.Remove(item.ItemUUID);
							}
						}
					});
				});
				// oldIndex counts only listed items, so qualifying rows fill consecutive children.
				oldIndex++;
			}
		}

		Utils.ButtonEvent(transform.Find("btn"), () =>
		{
			// Unchecking every row empties the map, so a warning is shown and nothing is sent.
			if (selectedMap.Count == 0)
			{
				ExtentOfTips.Fly("当前没有选择任何分解物品");
				return;
			}
			TipsManager.GetInstance().Confirm("是否确定拆解选中物品", () =>
			{
				var conn = LogicService.GetInstance().net;

				conn.SendDataToServer<LogicSer.ReqTakePartEquipRefine>(LogicSer.MsgId.TakePartEquipRefine, (LogicSer.ReqTakePartEquipRefine req) =>
				{
					// The keys are exactly the checked uids, since unchecking removes an entry.
					req.ItemUid.AddRange(selectedMap.Keys);
				});

				conn.RegistFunc<LogicSer.ResTakePartEquipRefine>(LogicSer.MsgId.TakePartEquipRefine, (LogicSer.ResTakePartEquipRefine res) =>
				{
					ServerData.ReadItemChange(res.List);
					OnEnable();
					TipsManager.GetInstance().ItemShowWindows(res.List, "分解获得");
				});
			});
		});
	}
}
