/*
 * Drives the game through the example host. xUnit makes a new instance, and so a new Host, for
 * each test, and Dispose destroys the three scene roots and runs one frame so they are gone before
 * the next host is built. Tests mix typed host commands, hand-built engine frames and direct calls
 * on MapManager. Several stop the random growth first so that the layout they make stays fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.TownBlocks;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts' singletons are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game as the example host builds and drives it; each test gets a fresh scene.
    /// </summary>
    public class TownTests : IDisposable
    {
        /// <summary>
        /// The Host constructor has already run one frame, so every script has started before a
        /// test body begins.
        /// </summary>
        private readonly Host _host = new Host();

        private static MapManager Map => MapManager.Instance;

        /// <summary>
        /// Destroy only queues. The frame carries it out: it takes the HUD parts and help panel
        /// with their parent, removes the objects from the engine's list so later frames skip them,
        /// and drops coroutines whose owner is gone.
        /// </summary>
        public void Dispose()
        {
            UnityEngine.Object.Destroy(_host.Map);
            UnityEngine.Object.Destroy(_host.CameraObject);
            UnityEngine.Object.Destroy(_host.Hud);
            Engine.RunFrame(Host.FrameLength);
        }

        private static TownBlock Block(int x, int y) => Map.TownBlocks[x, y];

        /// <summary>
        /// Stops random growth, so that the layout a test makes stays as it is.
        /// </summary>
        private void StopGrowth() => UnityEngine.Object.Destroy(_host.Map.GetComponent<TownBlockUpdater>());

        /// <summary>
        /// Switches the map object off for a few frames and on again.
        /// </summary>
        private void SwitchMapOffAndOn()
        {
            // While the map is off its components get OnDisable, are skipped by the five frames of
            // wait 0.1 and lose their coroutines; switching it on sends OnEnable again but not
            // Awake.
            _host.Map.SetActive(false);
            _host.Run("wait 0.1");
            _host.Map.SetActive(true);
        }

        /// <summary>
        /// Selects with the key, zones the cell, clears the selection and raises to the level.
        /// </summary>
        private void Zone(string key, int x, int y, int level = 1)
        {
            // Pressing the same key a second time clears the selection, so each call leaves no
            // type selected; each extra update then raises one level, so level 3 needs two.
            _host.Run(key);
            Map.RegisterTileClicked(new Vector2Int(x, y));
            _host.Run(key);
            for (var raised = 1; raised < level; raised++)
                Map.PerformBlockUpdate(new Vector2Int(x, y), true);
        }

        [Fact]
        public void StartBuildsATwentyByTwentyGridOfUnusedBlocksAtTheirCells()
        {
            Assert.Equal(400, Map.TownBlocks.Length);
            for (var x = 0; x < 20; x++)
            {
                for (var y = 0; y < 20; y++)
                {
                    Assert.IsType<UnusedTownBlock>(Block(x, y));
                    Assert.Equal(new Vector2Int(x, y), Block(x, y).Coord);
                }
            }
        }

        [Fact]
        public void KeysPickATypeOrClearItAndAClickZonesAtLevelOne()
        {
            StopGrowth();
            // Alpha3 comes last so that industry is still selected for the click.
            foreach (var (key, type) in new[] { ("Alpha1", BlockTypes.Residential), ("Alpha2", BlockTypes.Commercial), ("Alpha4", BlockTypes.Park), ("Alpha3", BlockTypes.Industrial) })
            {
                _host.Run(key);
                Assert.Equal(type, Map.SelectedBlockType);
            }
            _host.Run("click 3 4");
            Assert.IsType<IndustrialTownBlock>(Block(3, 4));
            Assert.Equal(1, Block(3, 4).BlockLevel);
            Assert.Equal(1f / 400, Map.GetUsedPercentage());

            _host.Run("Alpha3");
            Assert.Equal(BlockTypes.Unused, Map.SelectedBlockType);
            _host.Run("click 3 4");
            Assert.IsType<UnusedTownBlock>(Block(3, 4));
            Assert.Equal(0f, Map.GetUsedPercentage());
            // Column 20 is past the grid, so the host refuses the command and runs no frame.
            Assert.False(_host.Run("click 20 4"));
        }

        [Fact]
        public void UpdatesRaiseToLevelFourAndLowerLevelOneAndParksToUnused()
        {
            StopGrowth();
            Zone("Alpha1", 2, 2);
            Zone("Alpha4", 3, 3);
            var home = new Vector2Int(2, 2);
            // Four raises from level 1 go 2, 3, 4 and then stay at 4.
            for (var i = 0; i < 4; i++)
                Map.PerformBlockUpdate(home, true);
            Assert.IsType<ResidentialTownBlock>(Block(2, 2));
            Assert.Equal(4, Block(2, 2).BlockLevel);
            for (var level = 3; level >= 1; level--)
            {
                Map.PerformBlockUpdate(home, false);
                Assert.Equal(level, Block(2, 2).BlockLevel);
            }
            // Lowering a level 1 block turns it back into unused land, and a park lowers straight
            // to unused.
            Map.PerformBlockUpdate(home, false);
            Assert.IsType<UnusedTownBlock>(Block(2, 2));
            Map.PerformBlockUpdate(new Vector2Int(3, 3), false);
            Assert.IsType<UnusedTownBlock>(Block(3, 3));
        }

        [Fact]
        public void TheUpdaterChangesBlocksAsTimePasses()
        {
            _host.Run("Alpha1");
            for (var x = 0; x < 20; x++)
                for (var y = 0; y < 20; y++)
                    Map.RegisterTileClicked(new Vector2Int(x, y));
            SwitchMapOffAndOn();
            // Once the totals count 400 homes and no shops or industry, every home picked falls.
            _host.Run("wait 3");
            Assert.Contains(Map.TownBlocks.Cast<TownBlock>(), b => b.BlockType == BlockTypes.Unused);
        }

        [Fact]
        public void EachBlockTypeScoresTheNeighbourhoodItIsGiven()
        {
            StopGrowth();
            // Home and shop: a park (+1) and a higher home or shop (+1) against level 2 industry
            // (-2), each at a corner of the range.
            Zone("Alpha1", 2, 2);
            Zone("Alpha4", 0, 0);
            Zone("Alpha2", 4, 0, 2);
            Zone("Alpha3", 4, 4, 2);
            Zone("Alpha2", 17, 2);
            Zone("Alpha4", 15, 4);
            Zone("Alpha1", 19, 0, 2);
            Zone("Alpha3", 19, 4, 2);
            // Industry: three parks (+3) against itself (-2).
            Zone("Alpha3", 2, 17);
            Zone("Alpha4", 0, 15);
            Zone("Alpha4", 4, 19);
            Zone("Alpha4", 0, 19);
            // With every neighbour in place home and shop score 1 + 1 - 2 = 0, the industry 3 - 2
            // = 1 and the park 0.
            Assert.Equal(0, Block(2, 2).ProcessLevelChange());
            Assert.Equal(0, Block(17, 2).ProcessLevelChange());
            Assert.Equal(1, Block(2, 17).ProcessLevelChange());
            Assert.Equal(0, Block(0, 0).ProcessLevelChange());

            // Lowering both industries to level 1 leaves home and shop at 1 + 1 - 1 = 1.
            Map.PerformBlockUpdate(new Vector2Int(4, 4), false);
            Map.PerformBlockUpdate(new Vector2Int(19, 4), false);
            Assert.Equal(1, Block(2, 2).ProcessLevelChange());
            Assert.Equal(1, Block(17, 2).ProcessLevelChange());
        }

        [Fact]
        public void TilesInRangeAreTheWholeSquareClampedToTheGrid()
        {
            // Range 2 around (5, 5) spans 3 to 7 on each axis, 5 by 5 = 25 blocks.
            var middle = Map.GetTilesInRange(new Vector2Int(5, 5), 2);
            Assert.Equal(25, middle.Count);
            Assert.All(middle, b => Assert.True(b.Coord.x >= 3 && b.Coord.x <= 7 && b.Coord.y >= 3 && b.Coord.y <= 7));
            // At the corner (19, 19) the square is clamped to 17 to 19, 3 by 3 = 9 blocks, and
            // range 0 is the block alone.
            Assert.Equal(9, Map.GetTilesInRange(new Vector2Int(19, 19), 2).Count);
            Assert.Equal(new[] { Block(4, 6) }, Map.GetTilesInRange(new Vector2Int(4, 6), 0));
        }

        [Fact]
        public void TotalsSumTheLevelsAndCountParksOnceEach()
        {
            StopGrowth();
            // StopGrowth's destroy is carried out during these frames.
            SwitchMapOffAndOn();
            Zone("Alpha1", 1, 1);
            Map.PerformBlockUpdate(new Vector2Int(1, 1), true);
            Map.PerformBlockUpdate(new Vector2Int(1, 1), true);
            Zone("Alpha2", 2, 2);
            Zone("Alpha3", 4, 4);
            Zone("Alpha4", 6, 6);
            Zone("Alpha4", 8, 8);
            // Fifty frames run before the totals and the HUD text are read.
            _host.Run("wait 1");
            // The home raised twice counts its level 3, the shop and industry 1 each, and the two
            // parks 1 each.
            Assert.Equal((3, 1, 1, 2), (Map.ResidentialCount, Map.CommercialCount, Map.IndustrialCount, Map.ParkCount));
            var display = _host.Display;
            Assert.Equal(new[] { "3", "1", "1", "2" }, new[] { display.ResCount.text, display.ComCount.text, display.IndCount.text, display.ParkCount.text });
        }

        [Fact]
        public void HudLightsTheSelectedBorderTogglesHelpAndQuitsOnEscape()
        {
            var display = _host.Display;
            float[] Borders() => new[] { display.ResImg, display.ComImg, display.IndImg, display.ParkImg }.Select(i => i.color.a).ToArray();
            _host.Run("Alpha2");
            // Alpha2 lights only the commercial border, at full alpha; a second press clears the
            // selection and darkens all four.
            Assert.Equal(new[] { 0f, 1f, 0f, 0f }, Borders());
            _host.Run("Alpha2");
            Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Borders());

            Assert.True(display.InstructionPanel.activeSelf);
            // The help panel starts shown; Return hides it and KeypadEnter shows it again.
            _host.Run("Return");
            Assert.False(display.InstructionPanel.activeSelf);
            _host.Run("KeypadEnter");
            Assert.True(display.InstructionPanel.activeSelf);

            _host.Run("Escape");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void CameraStartsAtTwentyMovesWithKeysAndWheelAndTogglesFullScreen()
        {
            var camera = _host.CameraObject.transform;
            Assert.Equal((20f, 20f), (camera.position.x, camera.position.z));
            // A one-second frame with W and D held moves 2 units along z and x, from 20 to 22; S
            // and A bring it back.
            Engine.RunFrame(1f, keysHeld: new[] { KeyCode.W, KeyCode.D });
            Assert.Equal((22f, 22f), (camera.position.x, camera.position.z));
            Engine.RunFrame(1f, keysHeld: new[] { KeyCode.S, KeyCode.A });
            Assert.Equal((20f, 20f), (camera.position.x, camera.position.z));

            var height = camera.position.y;
            _host.Run("scroll -1");
            // Scrolling down raises the camera 0.2 and scrolling up lowers it back; the check
            // allows four decimals of float error.
            Assert.Equal(height + 0.2f, camera.position.y, 4);
            _host.Run("scroll 1");
            Assert.Equal(height, camera.position.y, 4);

            // Screen.fullScreen is static and outlives each host, so F is checked against whatever
            // value it had before.
            var fullScreen = Screen.fullScreen;
            _host.Run("F");
            Assert.NotEqual(fullScreen, Screen.fullScreen);
        }

        [Fact]
        public void PrefabsGiveTheBlockTypeAndLevelTheirNamesSay()
        {
            var made = new List<GameObject>();
            foreach (BlockTypes type in Enum.GetValues(typeof(BlockTypes)))
            {
                for (var level = 1; level <= 4; level++)
                {
                    // Prefabs load as templates that get no engine calls, so reading their
                    // component is all that happens.
                    made.Add(BlockPrefabManager.GetPrefab(type, level));
                    var block = made.Last().GetComponent<TownBlock>();
                    Assert.Equal(type, block.BlockType);
                    // Unused and park prefabs are checked for their type only.
                    if (type != BlockTypes.Unused && type != BlockTypes.Park)
                        Assert.Equal(level, block.BlockLevel);
                }
            }
            made.Add(BlockPrefabManager.GetRandomPrefab());
            var random = made.Last().GetComponent<TownBlock>();
            Assert.True(random.BlockType == BlockTypes.Unused || random.BlockType == BlockTypes.Park || random.BlockLevel >= 1 && random.BlockLevel <= 4);
            // The destroys are carried out by the frame that Dispose runs.
            made.ForEach(UnityEngine.Object.Destroy);
        }
    }
}
