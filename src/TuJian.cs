/*
 * Groups TujianShow configs by MonName into a static list during Awake. On each enable it requests
 * kill and reward-take data, then rebuilds one slot per group from that response. The groups are
 * static, so they are shared by every instance of this component and kept between enables.
 */
using LogicSer;
using PlanTable;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TuJian : MonoBehaviour {
	private Transform content;
	private static List<List<TujianShow>> listOfShow = new List<List<TujianShow>>();
	private ResTujianData res;

	private void Awake() {
		this.content = this.transform.Find( "view/port/Content" );
		Utils.CloseAllChild( this.content, false );
		foreach( TujianShow t in ConfigManager.GetInstance().GetConfigList<TujianShow>() ) {
			bool found = false;
			foreach( List<TujianShow> lst in listOfShow ) {
				// Grouping is a linear search where the first config of each group supplies the
				// name to compare. Configs with the same MonName therefore end up in one list, in
				// config order.
				if( lst != null && lst[0].MonName == t.MonName) {
					found = true;
					lst.Add( t );
					break;
				}
			}
			if( !found) {
				listOfShow.Add( new List<TujianShow>() { t } );
			}
		}
	}

	private void OnEnable() {
		LogicService.GetInstance().net.SendAndListen<ReqTujianData, ResTujianData>( MsgId.TujianData, delegate (ResTujianData res) {
			this.res = res;
			this.loadAll();
		}, false );
	}

	private void loadAll() {
		Utils.CloseAllChild( this.content, false );
		int index = 0;
		foreach( List<TujianShow> cnfList in listOfShow ) {
			Utils.ReloadViewListWithOldChild( this.content, ref index, delegate (Transform p) {
				string cnfId = cnfList[0].MonName;
				int id;
				// MonName is parsed as an int to look up the Monster config name. A missing kill
				// count or take state stays 0.
				int.TryParse( cnfId,out id );
				int killNum;
				this.res.KillMap.TryGetValue( cnfId, out killNum );
				int takeState;
				this.res.TakeList.TryGetValue( cnfId, out takeState );
				p.GetComponent<TujianSlot>().Show( killNum, takeState, extendOfConfig.GetConfigById<Monster>( id ).Name, delegate {
					// The slot's callback re-runs OnEnable, which requests fresh data and rebuilds
					// every slot.
					this.OnEnable();
				}, cnfList );
			} );
		}
	}
}
