/*
 * Renders one member or applicant row. On first use it looks up its child texts and button
 * transforms, then writes the name with a rank label and the online state. The two-argument Show
 * hides the accept and reject buttons and is used for member rows. The three-argument Show shows
 * them and binds the given actions, and is used for request rows.
 */
using LogicSer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuildPersonInfo : MonoBehaviour {
	private Text roleName;
	private Text lv;
	private Text state;
	/// <summary>
	/// Set by load so that the child lookups run only on the first Show.
	/// </summary>
	private bool init;
	private Transform confirm;
	private Transform cancel;

	private void load() {
		if( this.init ) {
			return;
		} else {
			this.init = true;
			this.roleName = Utils.Find<Text>( base.transform, "roleName" );
			this.lv = Utils.Find<Text>( base.transform, "lv" );
			this.state = Utils.Find<Text>( base.transform, "state" );
			this.confirm = base.transform.Find( "confirm" );
			this.cancel = base.transform.Find( "cancel" );
		}
	}

	public void Show(GuildPerson person, bool isRequest = false) {
		this.load();
		if( isRequest ) {
			this.confirm.gameObject.SetActive( true );
			this.cancel.gameObject.SetActive( true );
		} else {
			this.confirm.gameObject.SetActive( false );
			this.cancel.gameObject.SetActive( false );
		}
		this.roleName.text = person.Name;
		// A rank outside these four cases leaves the bare name with no label.
		switch( person.TypeOfPerson ) {
			case GuildPersonType.Officer:
				this.roleName.text = this.roleName.text +Utils.ColorText( "\t-->官员", "yellow" );
				break;
			case GuildPersonType.Member:
				this.roleName.text += "\t-->会员";
				break;
			case GuildPersonType.GuilderPlus:
				this.roleName.text += Utils.ColorText( "\t-->会长", "red" );
				break;
			case GuildPersonType.GuilderFu:
				this.roleName.text += Utils.ColorText( "\t-->副会长", "red" );
				break;
		}
		// The level text is always cleared; no level value is written.
		this.lv.text = "";
		if( person.Online ) {
			this.state.text = Utils.ColorText( "在线","green" );
		} else {
			// Offline rows show the value that Utils.GetDay computes from LastOnlineTime.
			this.state.text = "离线:" +Utils.GetDay( person.LastOnlineTime );
		}
	}

	public void Show(GuildPerson person, UnityAction confirm, UnityAction cancel) {
		this.Show( person, true );
		// Binds the caller's actions after the base Show has made both buttons visible.
		Utils.ButtonEvent( this.confirm, confirm );
		Utils.ButtonEvent( this.cancel, cancel );
	}
}
