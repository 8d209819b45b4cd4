using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The engine stand-in's rules that every game job rests on: prefab references and Instantiate,
    /// the order of script messages, coroutines in engine time, and PlayerPrefs across a restart.
    /// </summary>
    public class EngineTests
    {
        public enum Kind
        {
            Small,
            Big,
        }

        public class Probe : MonoBehaviour
        {
            public static readonly List<string> Log = new List<string>();
            public Transform Box;
            public Probe Self;
            public Kind Kind;
            public int Count;
            public int RuntimeOnly { get; set; }

            private void Awake() => Log.Add(name + ":Awake");
            private void OnEnable() => Log.Add(name + ":OnEnable");
            private void Start() => Log.Add(name + ":Start");
            private void Update() => Log.Add(name + ":Update");
            private void OnDisable() => Log.Add(name + ":OnDisable");
            private void OnDestroy() => Log.Add(name + ":OnDestroy");

            public IEnumerator Steps(List<string> steps)
            {
                steps.Add("begin " + Time.frameCount);
                yield return Inner(steps);
                steps.Add("after inner " + Time.frameCount);
                yield return new WaitForSeconds(0.5f);
                steps.Add("after wait " + Time.time.ToString("0.0"));
                yield return null;
                steps.Add("never");
            }

            private IEnumerator Inner(List<string> steps)
            {
                yield return null;
                steps.Add("inner " + Time.frameCount);
            }
        }

        private static void Reset()
        {
            TestScene.Reset();
            Probe.Log.Clear();
        }

        [Fact]
        public void Prefab_ReferencesPointIntoTheTemplate_AndInstantiateRemapsThemToTheClone()
        {
            Reset();
            EngineHost.ResourcesPath = Path.Combine(Path.GetTempPath(), "EngineTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(EngineHost.ResourcesPath, "Test"));
            File.WriteAllText(Path.Combine(EngineHost.ResourcesPath, "Test", "Probe.prefab.json"),
                "{\"name\":\"P\",\"tag\":\"Cube\",\"components\":[{\"type\":\"Game.Tests.EngineTests+Probe\"," +
                "\"fields\":{\"Box\":\"@Box/Inner\",\"Self\":\"@\",\"Kind\":\"Big\",\"Count\":3}}]," +
                "\"children\":[{\"name\":\"Box\",\"children\":[{\"name\":\"Inner\",\"active\":false}]}]}");

            var prefab = Resources.Load<GameObject>("Test/Probe");
            var template = prefab.GetComponent<Probe>();
            template.RuntimeOnly = 5;

            Assert.Same(prefab.transform.Find("Box/Inner"), template.Box);
            Assert.Same(template, template.Self);
            Assert.Equal(Kind.Big, template.Kind);
            Assert.Empty(Probe.Log);
            Assert.Null(GameObject.FindWithTag("Cube"));
            Assert.Null(Resources.Load<GameObject>("Test/Missing"));

            var clone = Object.Instantiate(prefab);
            var probe = clone.GetComponent<Probe>();

            Assert.Equal("P(Clone)", clone.name);
            Assert.Same(clone.transform.Find("Box/Inner"), probe.Box);
            Assert.Same(probe, probe.Self);
            Assert.Equal(3, probe.Count);
            Assert.Equal(0, probe.RuntimeOnly);
            Assert.False(probe.Box.gameObject.activeSelf);
            Assert.Same(clone, GameObject.FindWithTag("Cube"));
            Assert.Equal(new[] { "P(Clone):Awake", "P(Clone):OnEnable" }, Probe.Log);
        }

        [Fact]
        public void Messages_AwakeWhenActivated_StartBeforeUpdate_DestroyAtEndOfFrame()
        {
            Reset();
            var go = new GameObject("G");
            go.SetActive(false);
            var probe = go.AddComponent<Probe>();
            Assert.Empty(Probe.Log);

            go.SetActive(true);
            EngineHost.RunFrame();
            Object.Destroy(go);
            Assert.True(go != null && probe);
            EngineHost.RunFrame();

            Assert.Equal(new[] { "G:Awake", "G:OnEnable", "G:Start", "G:Update", "G:Update", "G:OnDisable", "G:OnDestroy" }, Probe.Log);
            Assert.True(go == null && probe == null);
            Assert.Null(GameObject.Find("G"));
        }

        [Fact]
        public void Coroutine_RunsNestedRoutineFirst_WaitsEngineTime_AndStopsWithItsObject()
        {
            Reset();
            var probe = new GameObject("C").AddComponent<Probe>();
            var steps = new List<string>();

            probe.StartCoroutine(probe.Steps(steps));
            EngineHost.RunFor(0.6f, 0.1f);
            probe.gameObject.SetActive(false);
            EngineHost.RunFrames(3);

            Assert.Equal(new[] { "begin 0", "inner 1", "after inner 1", "after wait 0.6" }, steps);
        }

        [Fact]
        public void PlayerPrefs_SavedValuesSurviveARestart_UnsavedOnesDoNot()
        {
            Reset();
            var data = Path.Combine(Path.GetTempPath(), "EngineTests", Guid.NewGuid().ToString("N"));
            EngineHost.PersistentDataPath = data;
            PlayerPrefs.SetInt("level", 7);
            PlayerPrefs.SetFloat("volume", 0.5f);
            PlayerPrefs.SetString("name", "ab");
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("unsaved", 1);

            TestScene.Reset();
            EngineHost.PersistentDataPath = data;

            Assert.Equal(7, PlayerPrefs.GetInt("level", 0));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume", 0));
            Assert.Equal("ab", PlayerPrefs.GetString("name", ""));
            Assert.Equal(-1, PlayerPrefs.GetInt("name", -1));
            Assert.False(PlayerPrefs.HasKey("unsaved"));
        }
    }
}
