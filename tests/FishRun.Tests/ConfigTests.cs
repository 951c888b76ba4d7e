// Config tables: the shipped text and Thrift tables, loaded the way the game loads them and read the way its callers read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using Config;
using Thrift.Protocol;
using UnityEngine;
using Xunit;

namespace FishRun.Tests
{
    // Loads the shipped tables once, the way the game does: DataTableManager's Start coroutine reads
    // StreamingAssets/Config/*.txt, and GameApp's BlockList runs ConfigConstructor, which has ConfigManager
    // read every *ConfigTable.byte through AssetsLoader. Frames are played until both are done.
    public class LoadedConfigs : IDisposable
    {
        /// <summary>
        /// The DataTableManager component added to the GameContext object; its Start coroutine
        /// reads the text tables, so it only makes progress while frames are played.
        /// </summary>
        public readonly DataTableManager Tables;
        /// <summary>
        /// True only if the BlockList callback ran within the frame budget; the constructor does
        /// not throw on timeout, so ConfigStepFinishesWithEveryThriftTableFilled is the test that
        /// reports it.
        /// </summary>
        public readonly bool ConfigStepDone;

        public LoadedConfigs()
        {
            // The parsers use the current culture; the game's numbers are written with '.'.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // Both are set: the default covers threads created later, and CurrentCulture covers
            // this thread, which already has its culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // GameApp.Init copies this from globalData.isLoadConfigFromLocal.
            GameConsts.IsLoadInStreamingAsset = true;
            // Reset here and again in Dispose, so this fixture's frames run only on the player
            // state built below.
            HeadlessPlayer.Reset();

            Tables = new GameObject("GameContext").AddComponent<DataTableManager>();
            var initList = new Framework.BlockList();
            // ConfigConstructor is the only node, so the run callback fires once ConfigManager has
            // read every table.
            initList.addNode(new ConfigConstructor());
            bool done = false;
            initList.run(() => done = true);

            // At most 300 frames of 0.02 s, i.e. 6 s of game time. The loop ends early only when
            // both the BlockList and the text loader are done; if the budget runs out it simply
            // stops.
            for (int frame = 0; frame < 300 && !(done && Tables.IsLoadConfigOver); frame++)
            {
                HeadlessPlayer.Frame(0.02f);
            }
            ConfigStepDone = done;
        }

        public void Dispose()
        {
            HeadlessPlayer.Reset();
        }
    }

    /// <summary>
    /// xUnit runs the "Game" collection one test at a time, because its tests share static game
    /// state. IClassFixture builds a single LoadedConfigs before the first test here and shares it
    /// with every test in the class.
    /// </summary>
    [Collection("Game")]
    public class ConfigTests : IClassFixture<LoadedConfigs>
    {
        private readonly LoadedConfigs _configs;

        public ConfigTests(LoadedConfigs configs)
        {
            _configs = configs;
        }

        [Fact]
        public void ConfigStepFinishesWithEveryThriftTableFilled()
        {
            Assert.True(_configs.ConfigStepDone);
            Assert.True(_configs.Tables.IsLoadConfigOver);
            // Lists every type that implements TBase and keeps those whose name ends in
            // ConfigTable, using an ordinal comparison.
            var tableTypes = Singleton<Framework.Reflection.ReflectionManager>.Instance.GetTypes(typeof(TBase))
                .FindAll(t => t.Name.EndsWith("ConfigTable", StringComparison.Ordinal));
            // Pins the table count at 21, so adding or removing a table class means changing this
            // number.
            Assert.Equal(21, tableTypes.Count);
            // TryGetConfig is generic, so it is fetched by reflection and closed over each table
            // type with MakeGenericMethod before being invoked on the singleton.
            var getConfig = typeof(ConfigManager).GetMethod("TryGetConfig");
            foreach (Type type in tableTypes)
            {
                object table = getConfig.MakeGenericMethod(type).Invoke(ConfigManager.Instance, null);
                Assert.NotNull(table);
                // Checks that the wrapper's Table property was filled from its byte file, not only
                // that the wrapper exists.
                Assert.NotNull(type.GetProperty("Table").GetValue(table));
            }
        }

        [Fact]
        public void MapRowComesFromTheShippedText()
        {
            // Map and player rows are keyed by strings, while NPC rows are keyed by ints
            // (GetNpcStructByID(3)).
            MapStruct map = _configs.Tables.GetMapStructByID("1");
            Assert.Equal(40f, map.sceneL);
            Assert.Equal(40f, map.sceneW);
            Assert.Equal(4, map.trapNum);
            Assert.Equal(1.5f, map.TurboKeepTime);
        }

        [Fact]
        public void PlayerRowComesFromTheShippedTextWithTheAxeDistanceSquared()
        {
            DPlayerStruct player = _configs.Tables.GetPlayerStructByID("1");
            Assert.Equal(360f, player.angSpeed);
            Assert.Equal(1000, player.maxEnergy);
            Assert.Equal(4.5f, player.midSpeed);
            Assert.Equal(9f, player.axeDis);
            Assert.Equal(20f, player.AxedamageForNPC);
        }

        [Fact]
        public void NpcRowComesFromTheShippedText()
        {
            NpcStruct npc = _configs.Tables.GetNpcStructByID(3);
            // List cells are split in order, so the element order here must match the row's text.
            Assert.Equal(new List<float> { 3.5f, 4f, 4.5f }, npc.priSpeedList);
            Assert.Equal(new List<int> { 1, 1, 2 }, npc.countList);
            Assert.Equal(120f, npc.priEnergy);
            Assert.Equal(new List<string> { "NpcAngry", "NpcWeak" }, npc.HurtEffects);
        }

        [Fact]
        public void ThriftRowIsFoundById()
        {
            Assert.Equal(new List<int> { 5000, 5, 30, 100 }, ConfigManager.Instance.GetSystemConfigById(2).Data);
            Assert.Equal("小丑鱼", ConfigManager.Instance.GetFishConfigByID(1).Name);
        }

        [Fact]
        public void CellWithBarsIsAListAndCellWithoutIsOneNumber()
        {
            // Row 602's cell contains bars, so it is parsed into eight floats. Row 823's cell has
            // none, so param stays empty and its single number, 180, goes into param_0.
            Assert.Equal(new List<float> { 1f, 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f, 2.2f }, _configs.Tables.GetAllTimeLine(602));
            GameGlobalConfig.GameGlobalStruct gameLength = _configs.Tables.GetGameGlobalConfig(823);
            Assert.Empty(gameLength.param);
            Assert.Equal(180f, gameLength.param_0);
        }

        [Fact]
        public void EnumCellsAreParsedByName()
        {
            // Enum cells hold names, which are parsed into BuffType values; this applies to list
            // cells too.
            BuffStruct god = _configs.Tables.GetBuffStruct(BuffType.God);
            Assert.Equal(BuffType.God, god.BuffType);
            Assert.Equal(new List<BuffType> { BuffType.LostControl, BuffType.NoAxe }, god.ExcludeBuffType);
        }

        [Fact]
        public void FilterWordsAreReadOnceTheTablesAreIn()
        {
            // The filter words are read together with the tables, so these checks depend on the
            // fixture having finished loading.
            Assert.True(ConfigManager.Instance.IsShiledWord("我是管理员"));
            Assert.False(ConfigManager.Instance.IsShiledWord("快乐的小鱼"));
        }
    }
}
