/*
 * Spawns brick cubes from their prefab under the running game's BrickRoot, sets their kind, runs
 * engine frames with EngineHost and then reads the cubes' labels, materials, rigidbodies and
 * positions. Spawn and the Manager and Cubes properties all go through BrickRoot.Instance, so
 * every test starts TestScene first and works on that fresh scene.
 */
using System.Reflection;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Brick;
using com.bribevex.SDK;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Cubes spawned under the running game's BrickRoot, as the game's spawner would.
    /// </summary>
    public class BrickTests
    {
        /// <summary>
        /// Looked up on each use, so it follows the BrickRoot of the latest TestScene.Start.
        /// </summary>
        private static BrickManager Manager => BrickRoot.Instance.GetComponent<BrickManager>();

        /// <summary>
        /// A new array on each read; tests read it only after running frames, once merged or
        /// blasted cubes are gone.
        /// </summary>
        private static BrickCube[] Cubes => BrickRoot.Instance.GetComponentsInChildren<BrickCube>();

        /// <summary>
        /// A level of 0 leaves the prefab as loaded, for tests that then make it a hammer, wildcard
        /// or red-packet cube themselves.
        /// </summary>
        private static BrickCube Spawn(float x, int level = 0, bool isStatic = true)
        {
            BrickCube cube = RInstancePrefabLoader.Load(PathUtils.BrickPrefabResourcePath + "BrickCube", true, BrickRoot.Instance.transform)
                .InstanceAsset.GetComponent<BrickCube>();
            cube.transform.position = new Vector3(x, 0, 0);
            if (level > 0)
            {
                // The level is also passed as the number, so Spawn(0, 2) gives a level 2 cube
                // showing number 2.
                cube.SetCube(Manager, level, level, isStatic);
            }
            return cube;
        }

        [Fact]
        public void SetCube_LabelColourMassScaleAndSkin()
        {
            TestScene.Start();
            BrickCube cube = Spawn(0);
            // The label is 2 to the power of the number, shown plainly up to 4096, then divided by
            // 1024 with a k or by 1024 twice with an m: 2^13 = 8192 gives 8k, 2^22 gives 4096k,
            // 2^23 gives 8m.
            var labels = new[] { (1, "2"), (2, "4"), (3, "8"), (11, "2048"), (12, "4096"), (13, "8k"), (22, "4096k"), (23, "8m") };
            foreach (var (number, label) in labels)
            {
                cube.SetCube(Manager, 3, number, true);
                Assert.All(cube.GetComponentsInChildren<TextMeshPro>(), text => Assert.Equal(label, text.text));
            }

            // Number 23: colour and skin of (23 - 2) % 10; number 1 has its own.
            Color[] colours = (Color[])typeof(BrickCube).GetField("cubeColors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cube);
            Assert.Equal(colours[1], cube.color);
            Assert.Equal("BrickCube1", cube.Box.GetComponent<MeshRenderer>().sharedMaterial.name);
            // Mass and box scale follow the level passed, 3 here, not the number; the merge test's
            // level 3 cube shows the same 1.4 scale.
            Assert.Equal(0.1f * 1.4f, cube.GetComponent<Rigidbody>().mass, 5);
            Assert.Equal(Vector3.one * 1.4f, cube.Box.localScale);
            cube.SetCube(Manager, 3, 1, true);
            Assert.Equal(new Color(1f, 0.41f, 0.41f), cube.color);
            Assert.Equal("BrickCube10", cube.Box.GetComponent<MeshRenderer>().sharedMaterial.name);
        }

        [Fact]
        public void SelectBall_IsTheSavedRolesSkin()
        {
            // The role's ball is saved in a managers-only run and must be read back by BrickModel
            // when the scene starts on the same data folder.
            string dataPath = TestScene.NewDataPath();
            CommonTests.StartManagers(dataPath);
            ManagerMediator.GameRecord.RoleId = 1;
            ManagerMediator.GameRecord.Role.SelectBall = 4;
            ManagerMediator.GameRecord.SaveRole();

            TestScene.Start(dataPath: dataPath);
            Assert.Equal(4, Singleton<BrickModel>.Instance.SelectBall);
        }

        [Fact]
        public void CubeTogether_SameLevelsMergeOnceIntoTheNextLevel()
        {
            TestScene.Start();
            // Half a unit apart, so the two level 2 cubes overlap as soon as physics runs.
            Spawn(0, 2);
            Spawn(0.5f, 2);
            // Five physics steps in one frame: both cubes still overlap in each of them.
            EngineHost.RunFrame(0.1f);
            EngineHost.RunFor(1f);

            // Single shows the pair merged once although they overlapped in several steps; the
            // result sits midway, at x 0.25, one level higher.
            BrickCube merged = Assert.Single(Cubes);
            Assert.Equal(3, merged.level);
            Assert.Equal(3, merged.number);
            Assert.Equal(0.25f, merged.transform.position.x, 3);
            Assert.Equal(Vector3.one * 1.4f, merged.Box.localScale);
            Assert.Equal("8", merged.GetComponentInChildren<TextMeshPro>().text);
        }

        [Fact]
        public void CubeTogether_DifferentLevelsStayAndAWildcardMergesWithAny()
        {
            TestScene.Start();
            Spawn(0, 2);
            Spawn(0.5f, 3);
            EngineHost.RunFrames(5);
            Assert.Equal(2, Cubes.Length);

            // Ten units from the first pair, so only this level 5 cube and the wildcard touch;
            // they merge into level 6, and the count stays at three.
            Spawn(10, 5);
            Spawn(10.5f).SetColorFullCube(Manager);
            EngineHost.RunFrames(5);
            Assert.Equal(3, Cubes.Length);
            Assert.Contains(Cubes, cube => cube.level == 6 && cube.number == 6);
        }

        [Fact]
        public void Hammer_BlastsNeighboursWithin6UnitsAndRemovesItself()
        {
            TestScene.Start();
            // Distances from the hammer at x 0: 0.5 and 4 are within 6 and get pushed outward, 20
            // is out of reach and stays still.
            BrickCube touching = Spawn(0.5f, 2);
            BrickCube near = Spawn(4, 4);
            BrickCube far = Spawn(20, 4);
            BrickCube hammer = Spawn(0);
            hammer.SetHammerCube(Manager);
            hammer.freedom = true;
            EngineHost.RunFrames(4);

            // Comparing with null checks whether the engine has destroyed the object, not whether
            // the variable was cleared.
            Assert.True(hammer == null);
            Assert.True(touching.GetComponent<Rigidbody>().velocity.x > 0);
            Assert.True(near.GetComponent<Rigidbody>().velocity.x > 0);
            Assert.Equal(0, far.GetComponent<Rigidbody>().velocity.x);
            Assert.Equal(3, Cubes.Length);
        }

        [Fact]
        public void Hammer_ThatNeverExplodedGoesAfter08Seconds()
        {
            TestScene.Start();
            BrickCube hammer = Spawn(0);
            hammer.SetHammerCube(Manager);
            // The removal timer is started by hand; the checks at 0.7 and 0.9 seconds bracket its
            // 0.8 second limit.
            hammer.StartCoroutine(hammer.DestroyHammer());
            EngineHost.RunFor(0.7f);
            Assert.True(hammer != null);
            EngineHost.RunFor(0.2f);
            Assert.True(hammer == null);
        }

        [Fact]
        public void BrickDestroy_RemovesTheCubeThatLeavesTheField()
        {
            TestScene.Start();
            // A trigger box 10 units wide around the origin; gravity is off so the cube stays
            // inside until it is moved out to x 30.
            GameObject field = new GameObject("Field");
            field.AddComponent<BoxCollider>().isTrigger = true;
            field.GetComponent<BoxCollider>().size = new Vector3(10, 10, 10);
            field.AddComponent<BrickDestroy>();
            BrickCube cube = Spawn(0, 1);
            cube.GetComponent<Rigidbody>().useGravity = false;
            EngineHost.RunFrames(3);
            Assert.True(cube != null);

            cube.transform.position = new Vector3(30, 0, 0);
            EngineHost.RunFrames(2);
            Assert.True(cube == null);
        }

        [Fact]
        public void RedPacketCube_LoadsItsPrefabUnderItself()
        {
            TestScene.Start();
            BrickCube cube = Spawn(0);
            cube.SetRedPacketCube(Manager);

            Assert.True(cube.isRedPacketCube && cube.isColorfull);
            Assert.NotNull(cube.transform.Find("RedPacketCube"));
            Assert.Equal("ColorFullCube", cube.Box.GetComponent<MeshRenderer>().sharedMaterial.name);
        }

        [Fact]
        public void Collision_PlaysTheBrickCollisionSound()
        {
            TestScene.Start();
            ManagerMediator.GameRecord.System.IsSoundEffectOn = true;
            // Levels 1 and 2 overlap but cannot merge, so one frame gives a plain collision, heard
            // only because sound effects were switched on.
            Spawn(5, 1);
            Spawn(5.5f, 2);
            EngineHost.RunFrame();

            AudioSource source = GameObject.Find("AudioManager").GetComponent<AudioSource>();
            Assert.Equal("BrickCollision", source.clip.name);
            Assert.True(source.isPlaying);
        }
    }
}
