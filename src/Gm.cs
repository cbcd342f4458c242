/*
 * Sets up a GM control panel. Awake registers one response handler that shows a flying tip for any
 * acknowledged GM command and makes a click on the panel root hide the panel. It then binds each
 * row's button to read that row's input fields and send a GMControl request. Each request carries
 * a numeric command code and one Value entry whose text or count is built from the inputs.
 */
using CommonProtocol;
using UnityEngine;
using UnityEngine.UI;
using Object = CommonProtocol.Object;

public class Gm:MonoBehaviour
{
    void Awake()
    {
        var logic = LogicService.GetInstance();
        Utils.ButtonEvent(transform,()=>gameObject.SetActive(false));
        // The handler ignores the response contents, so every acknowledged command shows the same
        // tip.
        logic.net.RegistFunc<ResGMControl>(MsgIdCommonProtocol.MsgIdResGmcontrol, res =>
        {
            ExtentOfTips.Fly("成功");
        });

        Utils.ButtonEvent(transform.Find("mail/btn"), () =>
        {
            var account = Utils.Find<InputField>(transform, "mail/name").text;
            logic.net.SendDataToServer<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, req =>
            {
                req.GmCommand = 1;
                req.Value.Add(new Object(){Value=account});
            });
        });
        
        
        Utils.ButtonEvent(transform.Find("mail1/btn"), () =>
        {
            var account = Utils.Find<InputField>(transform, "mail1/name").text;
            var count = Utils.Find<InputField>(transform, "mail1/count").text;
            logic.net.SendDataToServer<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, req =>
            {
                req.GmCommand = 1;
                // The count is sent inside the text, not in Count: for account 'abc' and count
                // '10' the value is 'abc', then the fixed text, then '10'.
                req.Value.Add(new Object(){Value=account+"-赞助-感谢您的赞助-2#"+count});
            });
        });
        
        
        
        
        Utils.ButtonEvent(transform.Find("item/btn"), () =>
        {
            var item = Utils.Find<InputField>(transform, "item/name").text;
            var cnt = Utils.Find<InputField>(transform, "item/cnt").text;
            // An empty count field defaults to 1; any other text must be an integer, because
            // int.Parse throws before the request is built.
            var count = cnt == "" ? 1 : int.Parse(cnt);
            logic.net.SendDataToServer<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, req =>
            {
                req.GmCommand = 2;
                req.Value.Add(new Object(){Value = item,Count = count});
            });
        });
        Utils.ButtonEvent(transform.Find("give/btn"), () =>
        {
            var name = Utils.Find<InputField>(transform, "give/name").text;
            var line = Utils.Find<InputField>(transform, "give/cnt").text;
            logic.net.SendDataToServer<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, req =>
            {
                req.GmCommand = 3;
                // Name and the second field are joined with '#', so 'bob' and '3' become 'bob#3'.
                req.Value.Add(new Object(){Value = name+"#"+line});
            });
        });
        
        Utils.ButtonEvent(transform.Find("banlogin/btn"), () =>
        {
            var name = Utils.Find<InputField>(transform, "banlogin/name");
            var lengthInput = Utils.Find<InputField>(transform, "banlogin/long");
            // Unlike the item row, an empty length field gets no default, so this field must hold
            // an integer for the request to be sent.
            int banLength = int.Parse(lengthInput.text);
            logic.net.SendDataToServer<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, req =>
            {
                req.GmCommand = 5;
                req.Value.Add(new Object(){Value = name.text,Count = banLength});
            });
        });
        
        Utils.ButtonEvent(transform.Find("reset/btn"), () =>
        {
            var name = Utils.Find<InputField>(transform, "reset/name");
            logic.net.SendDataToServer<GMControl>(MsgIdCommonProtocol.MsgIdReqGmcontrol, req =>
            {
                req.GmCommand = 6;
                req.Value.Add(new Object(){Value = name.text});
            });
        });
    }
}
