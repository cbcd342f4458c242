/*
 * Connects to a chat server through Socket_Tcp, replaces banned words in chat text, and keeps a
 * time-sorted list of recent chat for the chat page. InitSer must store a non-empty address and a
 * non-zero port before StartServer runs. StartServer loads the word list from config, opens the
 * connection and, once connected, sends an AssignToServer request and registers handlers for its
 * reply and for each chat message. Both handlers mask the text, sort the list by Time and pass it
 * to ChatPage. The live handler also keeps only the newest 30 entries, raises NewChat and runs the
 * one-shot callback set by ListenSelfChat.
 */
using System.Collections.Generic;
//UnityEngine中包含了所有的Unity引擎的类
using UnityEngine;
using PlanTable;
using UnityEngine.Events;
using Chat;
/// <summary>
/// 聊天服务器连接模块
/// </summary>
public class ChatService : MonoBehaviour
{
    /// <summary>
    /// GetHisChat returns this list itself, so callers see every later clear, add, sort and trim
    /// made by the network handlers.
    /// </summary>
    private List<ResChat> hisChat = new List<ResChat>();
    public Socket_Tcp net;
    static string addr;
    static int port;
    /// <summary>
    /// Set in Awake, so the component that woke last wins, and GetInstance returns null before any
    /// Awake.
    /// </summary>
    static ChatService instance;

    /// <summary>
    /// Banned words grouped by their length. The map is static so the static maskWords can read it.
    /// </summary>
    static Dictionary<int, List<string>> wordLengthMap = new Dictionary<int, List<string>>();
    /// <summary>
    /// One-shot callback: the Chat handler clears it after the first invocation.
    /// </summary>
    UnityAction chatcall;

    private void Awake()
    {
        instance = this;
    }
    public static ChatService GetInstance()
    {
        return instance;
    }
    void LoadMaskWord()
    {

        var cnfs = ConfigManager.GetInstance().GetConfigList<MaskWord>();
        foreach (var item in cnfs)
        {
            // Words of equal length share one list. For example, "ab" and "cd" both end up under
            // key 2.
            if (wordLengthMap.TryGetValue(item.Words.Length, out var list))
            {
                list.Add(item.Words);
            }
            else
            {
                list = new List<string>();
                list.Add(item.Words);
                wordLengthMap[item.Words.Length] = list;
            }
        }
    }
    /// <summary>
    /// Tries lengths from 1 up to the original message length, so shorter words are replaced first.
    /// Each occurrence collapses to a single "*" whatever its length: with the word "bc", "abc"
    /// becomes "a*". Because earlier replacements change msg, with the words "b" and "abc" the
    /// input "abc" becomes "a*c", and "abc" then no longer matches. illegal is true if any word was
    /// found.
    /// </summary>
    public static string maskWords(string msg,out bool illegal)
    {
        int len = msg.Length;
        illegal = false;
        for (int i = 1; i <= len; i++)
        {
            if (wordLengthMap.TryGetValue(i, out var list))
            {
                foreach (var word in list)
                {
                    if (msg.Contains(word))
                    {
                        msg = msg.Replace(word, "*");
                        illegal = true;
                    }
                }
            }
        }

        return msg;
    }
    /// <summary>
    /// Bubble sort by ascending Time, so the oldest entry comes first. Only strict greater-than
    /// swaps, so entries with equal Time keep their order.
    /// </summary>
    void sortChat(List<ResChat> list)
    {
        for (int j = 0; j < list.Count; j++)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                if (list[i].Time> list[i + 1].Time)
                {
                    var temp = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = temp;
                }
            }
        }
    }
    public List<ResChat> GetHisChat()
    {
        return hisChat;
    }
    /// <summary>
    /// 开启服务器
    /// </summary>
    public void StartServer()
    {
        LoadMaskWord();
        // Without InitSer or with port 0, no connection is made and net keeps its previous value.
        if (string.IsNullOrEmpty(addr) || port == 0)
        {
            return;
        }
        //创建TCP对象
        net = Socket_Tcp.NewInstance(addr, port, transform, () =>
        {
            net.SendDataToServer<ReqAssignToServer>(Chat.MsgId.AssignToServer, req =>
            {
                req.UserId = ServerData.GetRoleData().UUID + "";
            });
            net.RegistFunc<ResAssignToServer>(Chat.MsgId.AssignToServer, res =>
            {
                // The history reply replaces the list rather than merging into it, and it is not
                // cut to 30 entries.
                hisChat.Clear();
                hisChat.AddRange(res.HistoryChat);
                sortChat(hisChat);
                foreach (var item in hisChat)
                {
                    if (!string.IsNullOrEmpty(item.Msg))
                    {
                        item.Msg = maskWords(item.Msg, out var _);
                    }
                }
                UIManager.GetUI<ChatPage>(UIManager.UIType.ChatPage)?.Show(hisChat);
            });
            net.RegistFunc<ResChat>(Chat.MsgId.Chat, res =>
            {
                // Matching SelfName against the local role's name is how the player's own message
                // is recognised.
                if (chatcall != null && res.SelfName == ServerData.GetRoleData().Name)
                {
                    chatcall.Invoke();
                    chatcall = null;
                }
                // The object is added before it is masked, and the list entry sees the masked text
                // because it is the same object.
                hisChat.Add(res);
                if (!string.IsNullOrEmpty(res.Msg))
                {
                    res.Msg = maskWords(res.Msg, out var _);
                }
                sortChat(hisChat);
                // After the ascending sort the oldest entries sit at the front. For example, 33
                // entries give RemoveRange(0, 3), which keeps the newest 30.
                if (hisChat.Count > 30)
                {
                    hisChat.RemoveRange(0, hisChat.Count - 30);
                }
                UIManager.GetUI<ChatPage>(UIManager.UIType.ChatPage)?.Show(hisChat);
                EventCenter.EM.Singleton.Invoke(EventCenter.EType.NewChat, null);
            });
        });
        // With needConfirm false, a drop reconnects at once, and this callback re-sends
        // AssignToServer. The handlers above stay registered on the same Socket_Tcp, so they are
        // not registered again.
        Extend.RegisterErrorMsg(net, () =>
        {
            net.SendDataToServer<ReqAssignToServer>(Chat.MsgId.AssignToServer, req =>
            {
                req.UserId = ServerData.GetRoleData().UUID + "";
            });
        }, false);
    }

    
    /// <summary>
    /// 监听用户自身是否聊天了
    /// </summary>
    /// <param name="call"></param>
    public void ListenSelfChat(UnityAction call)
    {
        // Only one listener is held; a new call replaces the earlier one.
        chatcall = call;
    }
    /// <summary>
    /// 初始化服务器参数
    /// </summary>
    /// <param name="addr"></param>
    /// <param name="port"></param>
    public static void InitSer(string addr, int port)
    {
        // Static, so the values persist until StartServer reads them.
        ChatService.addr = addr;
        ChatService.port = port;
    }
    /// <summary>
    /// 发送聊天信息
    /// </summary>
    /// <param name="req"></param>
    public void SendChatMsg(UnityAction<ReqChat> req)
    {
        // The caller fills the ReqChat in the callback. Any Chat message from the server goes to
        // the handler registered in StartServer.
        net.SendDataToServer<ReqChat>(Chat.MsgId.Chat, req);
    }

}
