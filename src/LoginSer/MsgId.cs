/*
 * Login server message ids. Values 2000 to 2004 are the same numbers as LogicSer.MsgId's Login
 * through UsedItem, so one number names different messages in the two enums.
 */
using Google.Protobuf.Reflection;

namespace LoginSer
{
    public enum MsgId
    {
        [OriginalName("eMsgAll")] EMsgAll = 0,
        [OriginalName("MsgId_LoginToSer")] LoginToSer = 2000,
        [OriginalName("MsgId_ChooseGameSer")] ChooseGameSer = 2001,
        [OriginalName("MsgId_RegisterNewUser")] RegisterNewUser = 2002,
        [OriginalName("MsgId_ChangePwd")] ChangePwd = 2003,
        [OriginalName("MsgId_Bulletin")] Bulletin = 2004,
    }
}
