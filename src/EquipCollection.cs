/*
 * Fills the equipment collection list when the panel is enabled. A coroutine run on the UI manager
 * hides the old rows, then adds one row per EquipShow config entry, one per frame. Each row gets
 * that entry and the player's stored collection record for the entry's id.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Google.Protobuf;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EquipCollection : MonoBehaviour
{
    #region 框架方法

    private void Awake()
    {
        Utils.CloseAllChild(transform.Find("list/view/con"), false);
    }

    private Coroutine loading;

    private void OnEnable()
    {
        var uiManager = UIManager.GetInstance();

        // The load under way is stopped first, so two quick enables never leave two loads filling
        // the same list.
        if (loading != null)
            uiManager.StopCoroutine(loading);
        loading = uiManager.StartCoroutine(loadAll());
    }

    private IEnumerator loadAll()
    {
        var content = transform.Find("list/view/con");

        Utils.CloseAllChild(content, false);
        var index = 0;
        // The first child is the row template passed to every reload call, and index counts the
        // rows filled so far.
        var prefab = content.GetChild(0);
        yield return null;

        var list = ConfigManager.GetInstance().GetConfigList<EquipShow>();

        foreach (var cnf in list)
        {
            Utils.ReloadViewListWithOldChild(content, ref index, prefab, slot =>
            {
                var slotScript = slot.GetComponent<EquipCollectionSlot>();
                // TryGetValue leaves collection null when the player has no record for this id,
                // and the slot treats null as nothing collected.
                ServerData.ResEquipCollectionInfo.CollectionInfo.TryGetValue(cnf.Id, out var collection);
                slotScript.Show(cnf, collection);
            });
            yield return null;
        }
    }

    #endregion
}
