/*
 * Numbers the chat server's protobuf messages. OriginalName keeps each proto name, and 604 and
 * 1700 come right after LogicSer's mail ids 603 and 1699.
 */
using Google.Protobuf.Reflection;

namespace Chat
{
    public enum MsgId
    {
        [OriginalName("MsgId_")] MsgId = 0,
        [OriginalName("MsgId_AssignToServer")] AssignToServer = 500,
        [OriginalName("MsgId_ChangeTroop")] ChangeTroop = 501,
        [OriginalName("MsgId_Chat")] Chat = 520,
        [OriginalName("MsgId_PlayerOnlineState")] PlayerOnlineState = 604,
        [OriginalName("MsgId_PlayerOnlineStateNotify")] PlayerOnlineStateNotify = 1700,
    }
}
