/*
 * Runs the guild panel. On each enable it requests the guild list, then checks the cached role
 * data. If the role has a guild name it shows the member page and requests its contents; if not,
 * it shows the list for joining or creating a guild. Each action sends a request over the shared
 * socket and registers a handler for the same message id. Handlers that change membership call
 * OnEnable again to rebuild the view. loadGuildPage records the local player's rank in
 * guildPersonSelfType, and OpenOptionPage reads that rank to decide whether the management menu
 * opens and which of its buttons show.
 */
using LogicSer;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Guild : MonoBehaviour {
	private Transform memberList;
	private Transform optionPage;
	private Transform guildList;
	private Transform guildMemberPage;

	/// <summary>
	/// Rank of the local player in the loaded guild. loadGuildPage sets it to Member before
	/// scanning the member list, so it stays Member unless a member row matches the player's own
	/// uid.
	/// </summary>
	private GuildPersonType guildPersonSelfType;

	/// <summary>
	/// Awake runs once per component, so the toggle and button listeners here are bound a single
	/// time. They are not rebound on every enable.
	/// </summary>
	private void Awake() {
		this.guildMemberPage = this.transform.Find( "guildMemberPage" );
		this.guildList = this.transform.Find( "guildList" );
		this.memberList = this.guildMemberPage.Find( "memberList/view/Content" );
		this.optionPage = this.guildMemberPage.Find( "memberOption" );
		Transform btnGroup = this.guildMemberPage.Find( "btnGroup" );
		// Each tab toggle shows its own sub-page while on and hides it when switched off.
		Utils.Find<Toggle>( btnGroup, "memBtn" ).onValueChanged.AddListener( delegate (bool isOn) {
			this.guildMemberPage.Find( "memberList" ).gameObject.SetActive( isOn );
		} );
		Utils.Find<Toggle>( btnGroup, "reqBtn" ).onValueChanged.AddListener( delegate (bool isOn) {
			this.guildMemberPage.Find( "requestList" ).gameObject.SetActive( isOn );
		} );
		Utils.Find<Toggle>( btnGroup, "mainBtn" ).onValueChanged.AddListener( delegate (bool isOn) {
			this.guildMemberPage.Find( "mainPage" ).gameObject.SetActive( isOn );
		} );
		Utils.ButtonEvent( this.guildMemberPage.Find( "mainPage/sign" ), delegate {
			Socket_Tcp net = LogicService.GetInstance().net;
			// The reward request is sent with no builder, so it carries no fields.
			net.SendDataToServer<ReqGuildReward>( MsgId.GuildReward, null, false );
			net.RegistFunc<ResGuildReward>( MsgId.GuildReward, delegate (ResGuildReward res) {
				ExtentOfTips.Fly( "领取成功" );
			} );
		} );
		Utils.ButtonEvent( this.guildMemberPage.Find( "mainPage/exitBtn" ), delegate {
			TipsManager.GetInstance().Confirm( "是否确定退出行会？", delegate {
				Socket_Tcp net = LogicService.GetInstance().net;
				net.SendDataToServer<ReqGuildLeaveGuild>( MsgId.GuildLeaveGuild, null, false );
				net.RegistFunc<ResGuildLeaveGuild>( MsgId.GuildLeaveGuild, delegate (ResGuildLeaveGuild res) {
					ExtentOfTips.Fly( "退出成功" );
					// Clearing the cached guild name makes the check in OnEnable fail, which sends
					// the panel back to the guild list view.
					ServerData.GetRoleData().GuildName = "";
					this.OnEnable();
				} );
			}, null );
		} );
		Utils.ButtonEvent( this.guildList.Find( "tips/btn" ), delegate {
			string input = Utils.Find<InputField>( this.guildList, "tips/input" ).text;
			// Rejects an empty name, a name longer than 10 characters, or any name containing a
			// space. For example, "AB CD" is refused here and never reaches the server.
			if( input.Length <= 0 || (((input.Length > 10 || input.Contains( " " )) || input.Contains( "    " )))) {
				ExtentOfTips.Fly( "行会名字不规范" );
			} else {
				TipsManager.GetInstance().Confirm( "创建行会需要沃玛号角*1 金币*100W,等级达到35级", delegate {
					Socket_Tcp net = LogicService.GetInstance().net;
					net.SendDataToServer<ReqGuildCreateGuild>( MsgId.GuildCreateGuild, delegate (ReqGuildCreateGuild req) {
						// The validated input is captured by the closure and becomes the requested
						// guild name.
						req.GuildName = input;
					}, false );
					net.RegistFunc<ResGuildCreateGuild>( MsgId.GuildCreateGuild, delegate (ResGuildCreateGuild res) {
						// Storing the name locally before calling OnEnable is what switches the
						// panel to the member page.
						ServerData.GetRoleData().GuildName = input;
						this.OnEnable();
					} );
				}, null );
			}
		} );
	}

	/// <summary>
	/// Hides all existing rows before the request. When the response arrives, one row per guild is
	/// filled, reusing hidden rows by advancing index.
	/// </summary>
	private void flashGuildList() {
		Socket_Tcp net = LogicService.GetInstance().net;
		net.SendDataToServer<ReqGuildList>( MsgId.GuildList, null, false );
		Transform list = this.guildList.Find( "list/view/Content" );
		Utils.CloseAllChild( list, false );
		net.RegistFunc<ResGuildList>( MsgId.GuildList, delegate (ResGuildList res) {
			int index = 0;
			using( IEnumerator<GuildBaseInfo> enumerator = res.List.GetEnumerator() ) {
				while( enumerator.MoveNext() ) {
					// g is declared inside the loop, so each row's closures capture their own
					// guild rather than the last one.
					GuildBaseInfo g = enumerator.Current;
					Utils.ReloadViewListWithOldChild( list, ref index, delegate (Transform child) {
						Utils.Find<Text>( child, "name" ).text = g.GuildName;
						Utils.Find<Text>( child, "owner" ).text = "会长:" + g.Owner;
						// The capacity in this text is a fixed 50 and is not taken from the
						// response.
						Utils.Find<Text>( child, "num" ).text = string.Format( "人数  {0}/50",g.NumOfPerson );
						Utils.ButtonEvent( child, delegate {
							TipsManager.GetInstance().Confirm( "是否确定向该行会发送申请？", delegate {
								net.SendDataToServer<ReqGuildRequest>( MsgId.GuildRequest, delegate (ReqGuildRequest req) {
									req.GuildName = g.GuildName;
								}, false );
								net.RegistFunc<ResGuildRequest>( MsgId.GuildRequest, delegate (ResGuildRequest useless) {
									ExtentOfTips.Fly( "申请成功" );
								} );
							}, null );
						} );
					} );
				}
			}
		} );
	}

	/// <summary>
	/// The guild list is refreshed in both branches, even when the member page is the one that
	/// becomes visible.
	/// </summary>
	private void OnEnable() {
		this.flashGuildList();
		AccountInfo roleData = ServerData.GetRoleData();
		if( roleData != null && !string.IsNullOrEmpty( roleData.GuildName ) ) {
			this.guildList.gameObject.SetActive( false );
			this.guildMemberPage.gameObject.SetActive( true );
			this.loadGuildPage();
		} else {
			this.guildList.gameObject.SetActive( true );
			this.guildMemberPage.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Requests the guild page, then on response fills the guild name, the member rows, the request
	/// rows and the owner line. It also works out the player's own rank while walking the members.
	/// </summary>
	private void loadGuildPage() {
		Socket_Tcp net = LogicService.GetInstance().net;
		net.SendDataToServer<ReqGuildPage>( MsgId.GuildPage, null, false );
		Transform requestPage = this.guildMemberPage.Find( "requestList/view/Content" );
		net.RegistFunc<ResGuildPage>( MsgId.GuildPage, delegate (ResGuildPage res) {
			this.guildPersonSelfType = GuildPersonType.Member;
			Utils.Find<Text>( this.guildMemberPage, "guildName" ).text = res.GuildName;
			// Copies PersonList into a new list so it can be sorted by Extend.SortGuildPerson
			// before the rows are built.
			List<GuildPerson> list = new List<GuildPerson>();
			list.AddRange( res.PersonList );
			Extend.SortGuildPerson( list );
			Utils.CloseAllChild( this.memberList, false );
			int memberIndex = 0;
			using( List<GuildPerson>.Enumerator enumerator = list.GetEnumerator() ) {
				while( enumerator.MoveNext() ) {
					GuildPerson person = enumerator.Current;
					// A member whose RoleId equals the local uid gives the rank that
					// OpenOptionPage later checks.
					if( person.RoleId == ServerData.GetRoleUid() ) {
						this.guildPersonSelfType = person.TypeOfPerson;
					}
					Utils.ReloadViewListWithOldChild( this.memberList, ref memberIndex, delegate (Transform child) {
						// Passing false hides the accept and reject buttons, since member rows do
						// not use them.
						child.GetComponent<GuildPersonInfo>().Show( person, false );
						Utils.ButtonEvent( child, delegate {
							this.OpenOptionPage( person.RoleId, person.Name );
						} );
					} );
				}
			}
			int requestIndex = 0;
			// Request rows, like member rows, are hidden before reuse so entries handled since the
			// last load do not stay visible.
			Utils.CloseAllChild( requestPage, false );
			using( IEnumerator<GuildPerson> enumerator2 = res.RequestList.GetEnumerator() ) {
				while( enumerator2.MoveNext() ) {
					GuildPerson p = enumerator2.Current;
					Utils.ReloadViewListWithOldChild( requestPage, ref requestIndex, delegate (Transform child) {
						// Accept and reject send the same message; only reject sets the Reject
						// flag. On success the row is hidden locally and the page is not reloaded.
						child.GetComponent<GuildPersonInfo>().Show( p, delegate {
							net.SendDataToServer<ReqGuildRequestOption>( MsgId.GuildRequestOption, delegate (ReqGuildRequestOption req) {
								req.UserId.Add( p.RoleId );
							}, false );
							net.RegistFunc<ResGuildRequestOption>( MsgId.GuildRequestOption, delegate (ResGuildRequestOption useless) {
								child.gameObject.SetActive( false );
							} );
						}, delegate {
							net.SendDataToServer<ReqGuildRequestOption>( MsgId.GuildRequestOption, delegate (ReqGuildRequestOption req) {
								req.Reject = true;
								req.UserId.Add( p.RoleId );
							}, false );
							net.RegistFunc<ResGuildRequestOption>( MsgId.GuildRequestOption, delegate (ResGuildRequestOption useless) {
								child.gameObject.SetActive( false );
							} );
						} );
						Utils.ButtonEvent( child, delegate {
							this.OpenOptionPage( p.RoleId, p.Name );
						} );
					} );
				}
			}
			Utils.Find<Text>( this.guildMemberPage, "mainPage/textBg/Text" ).text = "行会老大:" + res.Owner;
		} );
	}

	/// <summary>
	/// Opens the management menu for one member, after refusing callers without rights and refusing
	/// the player's own entry.
	/// </summary>
	public void OpenOptionPage(long userId, string roleName) {
		// Member and Officer are refused; any other rank gets the menu.
		if( this.guildPersonSelfType != GuildPersonType.Member && this.guildPersonSelfType != GuildPersonType.Officer ) {
			// Even a manager gets only a tip when the target is the player's own uid.
			if( userId == ServerData.GetRoleUid() ) {
				ExtentOfTips.Fly( "不允许操作自己" );
			} else {
				Socket_Tcp net = LogicService.GetInstance().net;
				this.optionPage.gameObject.SetActive( true );
				Utils.ButtonEvent( this.optionPage.Find( "bg" ), delegate {
					this.optionPage.gameObject.SetActive( false );
				} );
				Transform btnGroup = this.optionPage.Find( "option" );
				// The remove button is visible to every rank allowed past the check above.
				Utils.ButtonEvent( btnGroup.Find( "del" ), delegate {
					net.SendDataToServer<ReqGuildDelPerson>( MsgId.GuildDelPerson, delegate (ReqGuildDelPerson req) {
						req.PersonUid = userId;
					}, false );
					net.RegistFunc<ResGuildDelPerson>( MsgId.GuildDelPerson, delegate (ResGuildDelPerson res) {
						ExtentOfTips.Fly( "操作成功" );
					} );
				} );
				Transform guildMan = btnGroup.Find( "guildMan" );
				// Only the GuilderPlus rank sees the button that promotes a member to GuilderFu.
				// For example, a GuilderFu opening another member's menu sees remove and officer,
				// but neither this button nor the transfer button.
				if( this.guildPersonSelfType == GuildPersonType.GuilderPlus ) {
					guildMan.gameObject.SetActive( true );
				} else {
					guildMan.gameObject.SetActive( false );
				}
				Utils.ButtonEvent( guildMan, delegate {
					net.SendDataToServer<ReqGuildSetOfficer>( MsgId.GuildSetOfficer, delegate (ReqGuildSetOfficer req) {
						req.PersonUid = userId;
						req.Tp = GuildPersonType.GuilderFu;
					}, false );
					net.RegistFunc<ResGuildSetOfficer>( MsgId.GuildSetOfficer, delegate (ResGuildSetOfficer res) {
						ExtentOfTips.Fly( "设置成功" );
						// After a promotion the page is reloaded so the member rows and the
						// recorded rank reflect the change.
						this.loadGuildPage();
					} );
				} );
				Utils.ButtonEvent( btnGroup.Find( "officer" ), delegate {
					net.SendDataToServer<ReqGuildSetOfficer>( MsgId.GuildSetOfficer, delegate (ReqGuildSetOfficer req) {
						req.PersonUid = userId;
						req.Tp = GuildPersonType.Officer;
					}, false );
					net.RegistFunc<ResGuildSetOfficer>( MsgId.GuildSetOfficer, delegate (ResGuildSetOfficer res) {
						ExtentOfTips.Fly( "设置成功" );
						this.loadGuildPage();
					} );
				} );
				Transform giveMaster = btnGroup.Find( "giveMaster" );
				// The transfer button is hidden first and only shown again further down for
				// GuilderPlus. Other ranks therefore never see it.
				giveMaster.gameObject.SetActive( false );
				Utils.ButtonEvent( giveMaster, delegate {
					// Transfer goes through a confirmation naming the target, then sends the same
					// set-officer message with the GuilderPlus rank.
					TipsManager.GetInstance().Confirm( "是否确定将行会转让给" + roleName ,
						delegate {
						net.SendDataToServer<ReqGuildSetOfficer>( MsgId.GuildSetOfficer, delegate(ReqGuildSetOfficer req) {
							req.PersonUid = userId;
							req.Tp = GuildPersonType.GuilderPlus;
						}, false );
						net.RegistFunc<ResGuildSetOfficer>( MsgId.GuildSetOfficer, delegate(ResGuildSetOfficer res) {
							ExtentOfTips.Fly( "设置成功" );
							this.loadGuildPage();
						} );
					}, null );
				} );
				if( this.guildPersonSelfType == GuildPersonType.GuilderPlus ) {
					giveMaster.gameObject.SetActive( true );
				}
				Utils.Find<Text>( btnGroup, "roleName" ).text = roleName;
				return;
			}
		} else {
			ExtentOfTips.Fly( "没有管理权限" );
		}
	}
}
