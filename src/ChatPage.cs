/*
 * Drives a chat panel: Awake wires the send button and draws the stored history from ChatService
 * once, and Show redraws the whole list from any list of chat records and scrolls it to the
 * bottom. A send must pass four checks in order before the request goes out: the system-unlock
 * check, non-empty text, at most 30 characters, and at least 10 seconds since the last send.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChatPage : MonoBehaviour
{
    private Transform content;

    private void Awake()
    {
        InputField input = Utils.Find<InputField>(transform,"input");
        // The button closure captures this variable, so it lasts as long as the handler does;
        // starting at 0 lets the first send through.
        long lastSendTime = 0;
        ChatService chat = ChatService.GetInstance();
        var send = transform.Find("send");
        var check = UIManager.GetInstance()
            .CheckUnlockSystem(send, UIManager.SystemType.Chat);
        Utils.ButtonEvent(send, () =>
        {
            if (!check.Invoke())
            {
                return;
            }
            
            string line =  input.text;
            if (string.IsNullOrEmpty(line))
            {
                ExtentOfTips.Fly("无法发送空消息");
                return;
            }
            if (line.Length > 30)
            {
                ExtentOfTips.Fly("消息过长");
                return;
            }

            // Example: a last send at 100 s and a click at 105 s gives 5 < 10, so the click is
            // rejected; a click at 110 s passes.
            if (Utils.CurTimeOfSeconds() - lastSendTime < 10)
            {
                ExtentOfTips.Fly("发送太频繁啦");
                return;
            }

            chat.SendChatMsg(
                (Chat.ReqChat req) =>
                {
                    req.Kind = 1;
                    req.Msg = line; 
                }
            );

            // The timestamp is taken right after the request is issued, not in a reply, so the
            // cooldown counts from the request.
            lastSendTime = Utils.CurTimeOfSeconds();
            chat.ListenSelfChat(() =>
            {
                Utils.ScrollToY(Utils.Find<ScrollRect>(transform,"chatList"),1,0.5f);
                input.text = "";
            });
        });

        // This must be set before Show, which writes rows under it; when the history is null, Show
        // returns early and the list stays cleared.
        content = transform.Find("chatList/Viewport/Content");
        Utils.CloseAllChild(content);
        UIManager.SetUI(gameObject, UIManager.UIType.ChatPage, false);
        Show(chat?.GetHisChat());
    }

    private void OnEnable()
    {
        Utils.ScrollToY(Utils.Find<ScrollRect>(transform,"chatList"),1,0.5f);
    }

    public void Show(List<Chat.ResChat> chats)
    {
        if (chats == null)
        {
            return;
        }
        
        Utils.CloseAllChild(content);
        var index = 0;
        foreach (var chat in chats)
        {
            // The same index is passed by reference on every call, so each record can move on to
            // the next row.
            Utils.ReloadViewListWithOldChild(content, ref index, child =>
            {
                child.GetComponent<Text>().text = Utils.ColorText("[世界]","green") + chat.SelfName + ":" + chat.Msg;
            });
        }
        
        // Any running scroll tween, such as one started by OnEnable or an earlier Show, is stopped
        // before the new scroll begins.
        Utils.Find<ScrollRect>(transform,"chatList").DOKill();
        Utils.ScrollToY(Utils.Find<ScrollRect>(transform,"chatList"),1,0.5f);
    }
}
