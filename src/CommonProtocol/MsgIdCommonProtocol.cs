/*
 * Message ids shared by the servers' protocols. MsgIdAll at 0 is the proto default, and the GM
 * control pair uses 101 and 1001.
 */
using Google.Protobuf.Reflection;

namespace CommonProtocol
{
    public enum MsgIdCommonProtocol
    {
        [OriginalName("MsgId_All")] MsgIdAll = 0,
        [OriginalName("MsgId_ErrorInfo")] MsgIdErrorInfo = 100,
        [OriginalName("MsgId_ReqGMControl")] MsgIdReqGmcontrol = 101,
        [OriginalName("MsgId_ResGMControl")] MsgIdResGmcontrol = 1001,
    }
}
