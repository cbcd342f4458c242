// Stand-in for the game server's trade market: the goods of the GAMESERVER_TRADE setting and those roles put up for sale, with their prices, shown by equipment kind.
using System;
using System.Collections.Generic;
using System.Linq;
using LogicSer;

namespace GameServer
{
    public static class Trade
    {
        public static readonly List<SellBean> Listings = new List<SellBean>();

        public static void Register(Host host, Settings settings)
        {
            var market = settings.Trade.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(g => g.Split('='))
                .Select(g => new SellBean { Good = Items.Parse(g[0])[0], Price = Items.Parse(g[1])[0] }).ToList();
            host.On<ReqPutOnItemForSell>(MsgId.PutOnItemForSell, (c, req) =>
            {
                var role = GameLogic.Role(c);
                var item = role.Info.Package.Items.FirstOrDefault(i => i.ItemUUID == req.ItemUid) ?? throw new Refusal("物品不存在");
                var good = item.Clone();
                good.Count = Math.Min(req.Count, item.Count);
                Items.Take(c, role, good.Clone());
                Listings.Add(new SellBean { Good = good, Price = World.MakeItem(req.NeedItemId, req.NeedCnt) });
                return new ResPutOnItemForSell { Uid = good.ItemUUID.ToString() };
            });
            host.On<ReqShowSellItem>(MsgId.ShowSellItem, (c, req) =>
            {
                GameLogic.Role(c);
                var res = new ResShowSellItem();
                res.List.AddRange(market.Concat(Listings).Where(s => s.Good.ItemType == req.Tp));
                return res;
            });
        }
    }
}
