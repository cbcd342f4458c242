/*
 * Checks that protobuf messages survive serialisation: a whole AccountInfo with nested package,
 * equipment and map entries; map and packed repeated fields against fixed byte arrays, both ways;
 * and login and chat messages read through a parser reached from the message descriptor instead of
 * the static Parser.
 */
using System;
using Google.Protobuf;
using LogicSer;
using Xunit;

public class ProtocolTests
{
    /// <summary>
    /// A throwaway instance is created only to reach its Descriptor.Parser. That parser returns
    /// IMessage, so the result is cast back to T.
    /// </summary>
    static T ReadAsSocket<T>(byte[] b) where T : IMessage => (T)Activator.CreateInstance<T>().Descriptor.Parser.ParseFrom(b);

    [Fact]
    public void AccountInfoWithPackageAndEquipsRoundTrips()
    {
        var info = new AccountInfo { UUID = 7, Name = "勇士", Package = new Package() };
        info.Package.Items.Add(new Item { ItemUUID = 11, ItemId = 1001, Count = 3, ItemType = EquipType.ItemTypeDrug });
        info.Equip.Add(new Equip { Index = EquipIndex.Weapon, Item = new Item { ItemUUID = 12, ItemId = 2001, Star = 2 } });
        info.OnPosSkill[1] = 5;
        var back = AccountInfo.Parser.ParseFrom(info.ToByteArray());
        // Generated messages compare by value over every field, nested messages and maps included,
        // so one assert covers the whole tree.
        Assert.Equal(info, back);
        Assert.Equal(3, back.Package.Items[0].Count);
        Assert.Equal(EquipIndex.Weapon, back.Equip[0].Index);
        Assert.Equal(2001, back.Equip[0].Item.ItemId);
    }

    [Fact]
    public void MapAndPackedFieldsMatchProtocBytes()
    {
        // map<string,bool> entry {"a": true}; packed int64 [1, 300]
        byte[] map = { 0x0A, 0x05, 0x0A, 0x01, 0x61, 0x10, 0x01 }, packed = { 0x0A, 0x03, 0x01, 0xAC, 0x02 };
        var read = ReqReadMail.Parser.ParseFrom(map);
        Assert.True(read.MailUidList["a"]);
        // Writing the parsed message back must give the same bytes, so field layout and packing
        // match those arrays.
        Assert.Equal(map, read.ToByteArray());
        var refine = ReqTakePartEquipRefine.Parser.ParseFrom(packed);
        Assert.Equal(new long[] { 1, 300 }, refine.ItemUid);
        Assert.Equal(packed, refine.ToByteArray());
        // A different encoding of the same list must parse to the same two values.
        Assert.Equal(new long[] { 1, 300 }, ReqTakePartEquipRefine.Parser.ParseFrom(new byte[] { 0x08, 0x01, 0x08, 0xAC, 0x02 }).ItemUid);
    }

    [Fact]
    public void LoginAndChatMessagesReadThroughDescriptorParser()
    {
        var res = new LoginSer.ResChooseGameSer { Addr = "127.0.0.1", Port = 3565, Token = "t", ChatAddr = "127.0.0.1", ChatPort = 3566 };
        // The whole response, address, ports and token included, must come back equal.
        Assert.Equal(res, ReadAsSocket<LoginSer.ResChooseGameSer>(res.ToByteArray()));
        var list = new LoginSer.ResLoginToSer();
        list.ServerList.Add(new LoginSer.ServerBean { Uid = "1", Name = "一区", State = 1, Last = true });
        Assert.Equal("一区", ReadAsSocket<LoginSer.ResLoginToSer>(list.ToByteArray()).ServerList[0].Name);
        var chat = new Chat.ResAssignToServer { Succeed = true };
        chat.HistoryChat.Add(new Chat.ResChat { SelfName = "甲", Msg = "你好", Time = 1700000000 });
        var got = ReadAsSocket<Chat.ResAssignToServer>(chat.ToByteArray());
        Assert.Equal("你好", got.HistoryChat[0].Msg);
        Assert.Equal(1700000000, got.HistoryChat[0].Time);
        // A nested history entry is also readable on its own through the same generic path.
        Assert.Equal("甲", ReadAsSocket<Chat.ResChat>(chat.HistoryChat[0].ToByteArray()).SelfName);
    }
}
