/*
 * These tests check client-side rules without the server round trip: config loading, how
 * currencies and experience are added to the package, package sort keys and tip node pooling.
 * NewRole gives ServerData a fresh level-1 role whose package holds 10 gold, and the tests then
 * call ServerData directly.
 */
using System.Linq;
using LogicSer;
using PlanTable;
using UnityEngine;
using Xunit;
using Item = LogicSer.Item;

namespace Game.Tests
{
    public class GameRulesTests
    {
        [Fact]
        public void ConfigTablesLoadOnceWithNameIndexes()
        {
            var config = ConfigManager.GetInstance();
            Assert.Equal(100, config.GetConfigById<LvCnf>(1).upNeed);
            // An id missing from the table gives null rather than throwing.
            Assert.Null(config.GetConfigById<LvCnf>(9999));
            Assert.Equal(30, config.GetItemCnfByName("黑铁矿石").Id);

            // Loading LvCnf a second time with a different upNeed leaves the first load in place.
            config.LoadConfig(typeof(LvCnf), "[{\"Id\":1,\"upNeed\":7}]");
            Assert.Equal(100, config.GetConfigById<LvCnf>(1).upNeed);
        }

        static AccountInfo NewRole()
        {
            GameScene.Start();
            var info = new AccountInfo { Level = 1, Package = new Package() };
            // The gold is put in the package on purpose. SetRoleData must move it into goldCnt and
            // leave the package empty.
            info.Package.Items.Add(new Item { ItemId = ServerData.gameCoinId, Count = 10, ItemType = EquipType.ItemTypeRubbish });
            ServerData.SetRoleData(info);
            return info;
        }

        [Fact]
        public void CurrenciesLeaveThePackageAndStackablesMerge()
        {
            var info = NewRole();
            Assert.Empty(info.Package.Items);
            Assert.Equal(10, ServerData.goldCnt);

            // Items 1 and 2 count as currencies here: gold goes from 10 to 15 and diamonds become
            // 7. The two stacks of item 30 merge into one stack of 5, while the two weapons stay
            // as separate items.
            ServerData.AddItemToPackage(new[]
            {
                new Item { ItemId = 1, Count = 5, ItemType = EquipType.ItemTypeRubbish },
                new Item { ItemId = 2, Count = 7, ItemType = EquipType.ItemTypeRubbish },
                new Item { ItemId = 30, Count = 2, ItemType = EquipType.ItemTypeRubbish },
                new Item { ItemId = 30, Count = 3, ItemType = EquipType.ItemTypeRubbish },
                new Item { ItemId = 20, Count = 1, ItemType = EquipType.ItemTypeWeapon },
                new Item { ItemId = 20, Count = 1, ItemType = EquipType.ItemTypeWeapon },
            });

            Assert.Equal(15, ServerData.goldCnt);
            Assert.Equal(7, ServerData.diamondCnt);
            Assert.Equal(5, info.Package.Items.Single(i => i.ItemId == 30).Count);
            Assert.Equal(2, info.Package.Items.Count(i => i.ItemId == 20));
        }

        [Fact]
        public void ExperienceRaisesLevelsOverTheLevelTable()
        {
            var info = NewRole();
            // 505 experience from level 1: 100 reaches level 2, 400 more reaches level 3, and 5 is
            // left over.
            ServerData.AddItemToPackage(new[] { new Item { ItemId = ServerData.gameExpId, Count = 100 + 400 + 5, ItemType = EquipType.ItemTypeRubbish } });

            Assert.Equal(3, info.Level);
            Assert.Equal(5, info.CurExp);
            Assert.Empty(info.Package.Items);

            // the top level keeps its experience without levelling up again
            int levelUps = 0;
            EventCenter.EM.Singleton.Add(EventCenter.EType.LevelUp, _ => levelUps++);
            // At level 60 an extra point of experience is added to CurExp, no level is gained and
            // no LevelUp event fires.
            info.Level = 60;
            info.CurExp = 360000;
            ServerData.AddItemToPackage(new[] { new Item { ItemId = ServerData.gameExpId, Count = 1, ItemType = EquipType.ItemTypeRubbish } });
            Assert.Equal((60, 360001L, 0), (info.Level, info.CurExp, levelUps));
        }

        [Fact]
        public void PackageRanksByTypeBeforeItemId()
        {
            var scroll = new Item { ItemId = 20000, ItemType = EquipType.ItemTypeScroll };
            var expBall = new Item { ItemId = 1, ItemType = EquipType.ItemTypeExpBall };
            // The scroll's far larger ItemId must not outrank the exp ball's type.
            Assert.True(Extend.ItemPoint(expBall) > Extend.ItemPoint(scroll));
        }

        [Fact]
        public void ATipNodeClosedTwiceIsPooledOnce()
        {
            GameScene.Start();
            // The loading tip is closed after the loop has stepped. Both alerts must then appear,
            // so they did not share one pooled node.
            var loading = TipsManager.GetInstance().Loading("loading", 0.1f);
            PlayerLoop.Step(10);
            loading.EndMask();
            TipsManager.GetInstance().Alert("甲");
            TipsManager.GetInstance().Alert("乙");
            var shown = GameScene.Do("show Canvas");
            Assert.Contains("甲", shown);
            Assert.Contains("乙", shown);
        }
    }
}
