/*
 * Shows the instance configs from ConfigManager as a top-level list, each with its entry level, PK
 * flag and required items. Choosing one opens a child page of that instance's numbered maps, built
 * from the static resData with current player counts. Entering a map shows the item cost, sends
 * the enter request, and on success shows the instance battle page and the mask. Leaving records
 * the exit time, which enforces a 5-second wait before the next entry. thisCnf keeps the last
 * opened instance so that OnEnable reopens its map list; before any choice it is null and the top
 * list stays.
 */
using LogicSer;
using PlanTable;
using Item = LogicSer.Item;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstancePage : MonoBehaviour {
	private Transform content;
	private Transform childContent;
	private Transform maskBtn;
	/// <summary>
	/// Static and shared by every page. It must already hold server data before LoadMapList runs
	/// with a non-null config, because that method reads InstanceList from it.
	/// </summary>
	public static ResGameInstanceData resData;
	private Instance thisCnf;
	/// <summary>
	/// Time of the last confirmed exit in milliseconds, as returned by Utils.CurTimeOfMills. It
	/// starts at 0.
	/// </summary>
	private long lastExitTime;

	private void Awake() {
		this.content = this.transform.Find( "page/view/Content" );
		this.childContent = this.transform.Find( "childPage/view/Content" );
		this.loadBigWorldList();
		this.maskBtn = this.transform.Find( "mask" );
		this.maskBtn.gameObject.SetActive( false );
		Utils.ButtonEvent( this.maskBtn, delegate {
			UIManager.GetUI<GamePlay>( UIManager.UIType.GamePlay ).OpenBattlePage();
		} );
	}

	private void OnEnable()
	{
		this.LoadMapList(this.thisCnf);
	}

	private void loadBigWorldList() {
		// The close button is only meaningful on the child page, so it is hidden while the top
		// list is showing.
		this.transform.Find( "close" ).gameObject.SetActive( false );
		this.transform.Find( "childPage" ).gameObject.SetActive( false );
		this.transform.Find( "page" ).gameObject.SetActive( true );
		int index = 0;
		Utils.CloseAllChild( this.content, false );
		foreach( Instance cnf in ConfigManager.GetInstance().GetConfigList<Instance>() ) {
			Utils.ReloadViewListWithOldChild( this.content, ref index, delegate (Transform child) {
				Utils.Find<Text>( child, "name" ).text = cnf.Name;
				// PK instances are labeled in red and the others in green, after the minimum entry
				// level.
				Utils.Find<Text>( child, "desc" ).text = string.Format( "进入需求等级 {0} {1}", cnf.EnterMinLv,cnf.PK ? Utils.ColorText( "战斗地图","red" ) : Utils.ColorText( "安全地图","green" ) );
				Transform itemList = child.Find( "desc/itemList/Viewport/Content" );
				// A config with no entry requirements hides the item strip instead of showing an
				// empty one.
				if( cnf.EnterNeed == null || cnf.EnterNeed.Count == 0 ) {
					child.Find( "desc/itemList" ).gameObject.SetActive( false );
				} else {
					child.Find( "desc/itemList" ).gameObject.SetActive( true );
					int index2 = 0;
					Utils.CloseAllChild( itemList, false );
					foreach( string item in cnf.EnterNeed ) {
						( int,int ) need = Extend.SplitAttribute( item );
						Utils.ReloadViewListWithOldChild( itemList, ref index2, ResourcesLoader.getItemSlotPrefab(), delegate (Transform childChild) {
							childChild.GetComponent<ItemSlot>().Show( need.Item1, need.Item2 );
						} );
					}
				}
				Utils.ButtonEvent( child.Find( "btn" ), delegate {
					this.LoadMapList( cnf );
				} );
			} );
		}
	}

	private void LoadMapList(Instance cnf) {
		if( cnf == null ) {
			return;
		} else {
			this.thisCnf = cnf;
			int index = 0;
			this.transform.Find( "childPage" ).gameObject.SetActive( true );
			this.transform.Find( "page" ).gameObject.SetActive( false );
			Utils.CloseAllChild( this.childContent, false );
			Transform closeBtn = this.transform.Find( "close" );
			closeBtn.gameObject.SetActive( true );
			Utils.ButtonEvent( closeBtn, delegate {
				this.loadBigWorldList();
			} );
			GameInstanceBigWorld instanceWorld;
			// If the server data has no entry for this instance id, the child page stays open but
			// has no rows.
			if( !InstancePage.resData.InstanceList.TryGetValue( cnf.Id, out instanceWorld ) ) {
				return;
			} else {
				// Map keys are sorted ascending so rows appear in order. Each row shows key + 1,
				// so key 0 appears as map number 1.
				List<int> mapKeys = new List<int>( instanceWorld.InstanceList.Keys );
				mapKeys.Sort();
				using( IEnumerator<int> enumerator = mapKeys.GetEnumerator() ) {
					while( enumerator.MoveNext() ) {
						// The count and key are fresh locals each iteration, so every row's
						// closures keep their own map.
						instanceWorld.InstanceList.TryGetValue( enumerator.Current, out int playerCount );
						int key = enumerator.Current;
						Utils.ReloadViewListWithOldChild( this.childContent, ref index, delegate (Transform child) {
							Utils.Find<Text>( child, "name" ).text = string.Format( "{0}{1}号", cnf.Name, key + 1 );
							Utils.Find<Text>( child, "desc" ).text = string.Format( "当前人数 ：{0}", playerCount );
							Utils.ButtonEvent( child.Find( "btn" ), delegate {
								// Refuses entry within 5000 ms of the last exit. For example, an
								// exit at time t followed by a click at t+3000 shows the wait tip.
								if( Utils.CurTimeOfMills() - this.lastExitTime < 5000L ) {
									ExtentOfTips.Fly( "操作过于频繁，稍后5秒" );
								} else {
									List<Item> items = new List<Item>();
									// A null requirement list is treated as empty, and the cost
									// window then labels entry as free.
									foreach( string needInfo in cnf.EnterNeed ?? new List<string>() ) {
										( int,int ) need = Extend.SplitAttribute( needInfo );
										items.Add( new Item {
											ItemId = need.Item1,
											Count = need.Item2,
											ItemType = ItemShow.GetItemType( need.Item1 )
										} );
									}
									// A time limit above zero is shown in minutes; zero or below
									// is shown as unlimited. The cancel action does nothing.
									TipsManager.GetInstance().ItemShowWindows( items, ( items.Count == 0 ? Utils.ColorText( "免费进入", "green" ) : Utils.ColorText( "需求下列物品进入该副本", "red" ) ) + "\n副本停留时间 " +( cnf.EnterTimeLimit > 0 ? string.Format( "{0}分钟", cnf.EnterTimeLimit ) : "无限制" ), delegate {
										Socket_Tcp net = LogicService.GetInstance().net;
										GamePlay gamePlay = UIManager.GetUI<GamePlay>( UIManager.UIType.GamePlay );
										net.SendAndListen<ReqGameInstanceEnterMap, ResGameInstanceEnterMap>( MsgId.GameInstanceEnterMap, delegate (ReqGameInstanceEnterMap req) {
											req.CnfMapId = cnf.Id;
											req.MId = key;
										}, delegate (ResGameInstanceEnterMap res) {
											// The mask stays active while inside the instance, and
											// clicking it reopens the battle page.
											this.maskBtn.gameObject.SetActive( true );
											// PK in the instance battle follows the config's PK
											// flag.
											BattleAreaManager.GetBattle( BattleType.InstanceBattle ).canPk = cnf.PK;
											gamePlay.transform.Find( "instanceBattlePage" ).gameObject.SetActive( true );
											Utils.ButtonEvent( gamePlay.transform.Find( "instanceBattlePage/close" ), delegate
												{
												ExtentOfTips.Confirm( "是否确定退出副本？", delegate
												{
													// The exit time is recorded at confirmation, before
													// the leave response arrives, so the cooldown starts
													// even if that response is slow.
													this.lastExitTime = Utils.CurTimeOfMills();
													this.maskBtn.gameObject.SetActive( false );
													net.SendAndListen<ReqGameInstanceLeave, ResGameInstanceLeave>( MsgId.GameInstanceLeave, delegate (ResGameInstanceLeave _) {
														gamePlay.transform.Find( "instanceBattlePage" ).gameObject.SetActive( false );
														// On leave, the battle page is hidden and its
														// monsters are cleared.
														Utils.Find<BattleInstance>( gamePlay.transform, "instanceBattlePage/battle" ).ClearAllMon();
													}, true );
												}, null );
											} );
										}, false );
									}, () => {
									} );
								}
							} );
						} );
					}
				}
				return;
			}
		}
	}
}
