/*
 * Shows the role's package and its storage side by side and moves items between them. Each enable
 * rebuilds both lists sorted by Extend.ItemPoint, highest first; clicking a package item sends
 * InsertItemToStorage, clicking a stored item sends TakeItemFormStorage, and each success updates
 * ServerData and calls OnEnable to redraw both lists.
 */
using DG.Tweening;
using LogicSer;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StoragePage : MonoBehaviour
{
    private Transform storageContent;
    private Transform packageContent;

    private void Awake()
    {
        storageContent = transform.Find("storage/Viewport/Content");
        packageContent = transform.Find("package/Viewport/Content");
    }

    private void OnEnable()
    {
        loadPackage();
        loadStorage();
    }

    void loadPackage()
    {
        // Walks 300 cells through Utils.ReloadViewListWithOldChild and hides any slot a cell
        // already holds, so slots left from an earlier, longer list don't stay visible.
        for (int i = 0; i < 300; i++)
        {
            Utils.ReloadViewListWithOldChild(packageContent, i, (child) =>
            {
                if (child.childCount > 0)
                {
                    child.GetChild(0).gameObject.SetActive(false);
                }
            });
        }
        var list = ServerData.GetRoleData().Package.Items.OrderByDescending((c) =>
        {
            return Extend.ItemPoint(c);
        });
        var count = Utils.Count(list);
        var k = 0;
        foreach (var item in list)
        {
            // Only item types up to ItemTypeRecoverRock are listed and can be stored; k counts listed
            // items only, so skipped types leave no gaps.
            if (item.ItemType <= EquipType.ItemTypeRecoverRock)
            {
                // Items beyond the number of cells are not shown.
                if (k >= packageContent.childCount)
                {
                    break;
                }
                var child = packageContent.GetChild(k);
                k++;
                ItemSlot slot;
                if (child.childCount > 0)
                {
                    slot = child.GetChild(0).GetComponent<ItemSlot>();
                }
                else
                {
                    slot = Instantiate(ResourcesLoader.getItemSlotPrefab(), child).GetComponent<ItemSlot>();
                }
                slot.Show(item);
                Utils.ButtonEvent(slot.transform, () =>
                {
                    // The copy is taken at click time and is what goes into local storage once the
                    // server confirms.
                    var tmp = item.Clone();
                    LogicService.GetInstance().net.SendAndListen<ReqInsertItemToStorage, ResInsertItemToStorage>(MsgId.InsertItemToStorage, (req) =>
                    {
                        req.ItemUid = item.ItemUUID;
                    },
                    (res) =>
                    {
                        ServerData.InsertToStorage(tmp);
                        // Redraws both lists from ServerData after the server accepts the move.
                        OnEnable();
                    }, true);
                });
            }
        }
    }

    void loadStorage()
    {
        for (int i = 0; i < 300; i++)
        {
            Utils.ReloadViewListWithOldChild(storageContent, i, (child) =>
            {
                if (child.childCount > 0)
                {
                    child.GetChild(0).gameObject.SetActive(false);
                }
            });
        }

        // ToList is needed because the loop below reads items by index.
        var list = ServerData.GetStorage().OrderByDescending((c) =>
        {
            return Extend.ItemPoint(c);
        }).ToList();

        var count = Utils.Count(list);
        for (int i = 0; i < count; i++)
        {
            var item = list[i];
            // As in the package list, storage items beyond the cell count are cut off.
            if (i >= storageContent.childCount)
            {
                break;
            }
            var child = storageContent.GetChild(i);
            ItemSlot slot;
            if (child.childCount > 0)
            {
                slot = child.GetChild(0).GetComponent<ItemSlot>();
            }
            else
            {
                slot = Instantiate(ResourcesLoader.getItemSlotPrefab(), child).GetComponent<ItemSlot>();
            }
            slot.Show(item);
            Utils.ButtonEvent(slot.transform, () =>
            {
                LogicService.GetInstance().net.SendAndListen<ReqTakeItemFormStorage, ResTakeItemFormStorage>(MsgId.TakeItemFormStorage, (req) =>
                {
                    req.ItemUid = item.ItemUUID;
                }, (res) =>
                {
                    // The item leaves local storage only after the server replies, then both lists
                    // redraw.
                    ServerData.GetStorage().Remove(item);
                    OnEnable();
                }, true);
            });
        }
    }
}
