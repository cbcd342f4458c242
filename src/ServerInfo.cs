/*
 * Fills one server list entry with the name, a colored state badge and a last-used marker. It
 * returns a colored status text that the caller shows in its info bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerInfo : MonoBehaviour
{
    Text serverName;

    Image state;
    GameObject last;

    bool load = false;
    /// <summary>
    /// Looks up the child parts once; the flag skips later lookups.
    /// </summary>
    private void init()
    {
        if(load)
        {
            return;
        }
        load = true;
        serverName = transform.Find("name").GetComponent<Text>();
        state = transform.Find("state").GetComponent<Image>();
        last = transform.Find("last").gameObject;
    }
    public string Show(string name, int state, bool last)
    {
        init();
        string stateText = "维";
        serverName.text = name;
        // States 0 to 3 set the badge color, its character and a colored status text. Any other
        // value leaves the badge as it was and returns the uncolored default text.
        switch (state)
        {
            case 0:
                this.state.color = Color.green;
                Utils.Find<Text>(this.state.transform, "Text").text = "畅";
                stateText = Utils.ColorText("正常", "green");
                break;
            case 1:
                this.state.color = Color.red;
                Utils.Find<Text>(this.state.transform, "Text").text = "火";
                stateText = Utils.ColorText("火爆", "red");
                break;
            case 2:
                this.state.color = Color.gray;
                Utils.Find<Text>(this.state.transform, "Text").text = "维";
                stateText = Utils.ColorText("维护", "gray");
                break;
            case 3:
                this.state.color = Color.yellow;
                Utils.Find<Text>(this.state.transform, "Text").text = "满";
                stateText = Utils.ColorText("拥挤", "yellow");
                break;
        }
     
        // The marker is set both ways, so a reused entry drops a stale marker.
        if(last)
        {
            this.last.SetActive(true);
        }
        else
        {
            this.last.SetActive(false);
        }
        return stateText;
    }
}
