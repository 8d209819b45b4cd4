/*
 * Drives the scroll-list base classes (plain list, multi-prefab list, 2D map and toggle list)
 * through small subclasses that record which data indices were initialized or destroyed. NewList
 * resets the engine, instantiates the ScrollList prefab, adds the content component under test
 * with Spacing 10 and returns it; a view is then built on its transform, and each view's
 * constructor calls OnRegister itself. Elements are created synchronously on init, while layout
 * and sizing finish over later frames, so tests wait with RunUntilDone or advance time with
 * EngineHost.RunFor before checking positions and scroll values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The scroll list base classes driven by small list views of the tests' own, with element
    /// prefabs from tests/Game.Tests/Resources/Test.
    /// </summary>
    public class ScrollTests
    {
        /// <summary>
        /// Empty component that only hosts coroutines.
        /// </summary>
        private class Runner : MonoBehaviour
        {
        }

        /// <summary>
        /// Toggle-capable list whose public helpers expose the protected base calls, while Inits
        /// and Destroys record data indices in call order.
        /// </summary>
        private class ListView : UIScrollToggleElementView
        {
            public int Count = 3;
            public readonly List<int> Inits = new List<int>();
            public readonly List<int> Destroys = new List<int>();

            public ListView(Transform transform) : base(transform, null)
            {
                // Registration is part of construction, so the view can be used right after new.
                OnRegister();
            }

            public override string GetElementPrefabResourcePath() => "Test/ScrollRow0";
            public override int ElementCount() => Count;

            public override void OnInitializeElement(GameObject go, int dataIndex)
            {
                Inits.Add(dataIndex);
                // Rows are named by data index so tests can tell which row a GameObject holds; the
                // fixed 100x40 size drives the layout numbers asserted later.
                go.name = "Row" + dataIndex;
                ((RectTransform)go.transform).sizeDelta = new Vector2(100, 40);
            }

            public override void OnDestroyElement(GameObject go, int dataIndex) => Destroys.Add(dataIndex);
            public void InitList(Action done) => InitUIWrapContent(done);
            public void Add(int count) => AddUIWrapContent(count);
            /// <summary>
            /// The preselected index (default 0) is passed as a one-item selection list.
            /// </summary>
            public void InitToggle(bool single, bool canAllNoSelect, int max, Func<int, bool, bool> sure, int selected = 0) =>
                Init(null, single, -1, canAllNoSelect, sure, max, new List<int> { selected });
            /// <summary>
            /// Calls the toggle handler directly, which lets tests use indices that have no row to
            /// click.
            /// </summary>
            public void ClickIndex(int dataIndex, bool isToggle) => OnSetElementToggle(dataIndex, isToggle);
        }

        /// <summary>
        /// The prefab path has a {0} slot filled by GetElementIndexFunc: even data indices use
        /// ScrollRow0 and odd ones use ScrollRow1.
        /// </summary>
        private class MultiView : UIScrollMultiElementView
        {
            public int Count = 4;
            public readonly List<int> Destroys = new List<int>();

            public MultiView(Transform transform) : base(transform, null)
            {
                OnRegister();
            }

            public override string GetElementPrefabResourcePath() => "Test/ScrollRow{0}";
            public override int ElementCount() => Count;
            public override int GetElementIndexFunc(int dataIndex) => dataIndex % 2;
            public override void OnDestroyElement(GameObject go, int dataIndex) => Destroys.Add(dataIndex);
            public void InitList(bool isReinit) => InitUIWrapContent(null, isReinit);
            public void Add(int count) => AddUIWrapContent(count);
        }

        /// <summary>
        /// Three fixed 100x40 elements; Listen hooks the scroll value-changed event.
        /// </summary>
        private class MapView : UIScrollMapElementView
        {
            public MapView(Transform transform) : base(transform, null)
            {
                OnRegister();
            }

            public override string GetElementPrefabResourcePath() => "Test/ScrollRow0";
            public override int ElementCount() => 3;
            public override void OnInitializeElement(GameObject go, int dataIndex) => ((RectTransform)go.transform).sizeDelta = new Vector2(100, 40);
            public void InitMap(Action done) => InitUIWrapContent(done);
            public void Listen(UnityEngine.Events.UnityAction<Vector2> action) => OnValueChangedAddListener(action);
        }

        private static T NewList<T>(out Transform content) where T : UIScrollContentBase
        {
            EngineHost.Reset();
            GameObject list = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Test/ScrollList"));
            list.AddComponent<T>().Spacing = 10;
            content = list.GetComponent<ScrollRect>().content;
            return list.GetComponent<T>();
        }

        /// <summary>
        /// Runs the routine on a fresh Runner, advances three frames and reports whether it
        /// finished within them.
        /// </summary>
        private static bool RunUntilDone(IEnumerator routine)
        {
            bool done = false;
            new GameObject("Runner").AddComponent<Runner>().StartCoroutine(Wrap(routine, () => done = true));
            EngineHost.RunFrames(3);
            return done;
        }

        private static IEnumerator Wrap(IEnumerator routine, Action done)
        {
            // Yielding an IEnumerator in a Unity coroutine runs it as a nested coroutine and waits
            // for it to end before done is called.
            yield return routine;
            done();
        }

        [Fact]
        public void ListElementsAppearRefreshAddResetAndScroll()
        {
            UISmartScrollViewContent smart = NewList<UISmartScrollViewContent>(out Transform content);
            ListView view = new ListView(smart.transform);
            int sized = 0;
            view.InitList(() => sized++);

            // Init builds all three rows at once, in data order.
            Assert.Equal(new[] { 0, 1, 2 }, view.Inits);
            Assert.Equal(3, content.childCount);
            Assert.True(RunUntilDone(view.WaitForFinishInitializeElementAsync()));
            Assert.Equal(1, sized);
            // Each row takes 40 height plus 10 spacing, so row 1 sits at -50 and the content is 3
            // × 50 = 150 high.
            Assert.Equal(-50f, ((RectTransform)content.GetChild(1)).anchoredPosition.y);
            Assert.Equal(150f, ((RectTransform)content).sizeDelta.y);

            view.Refresh(1);
            // Refresh(7) is beyond the count and adds nothing; Refresh(1) adds 1, and RefreshAll
            // adds 0, 1, 2.
            view.Refresh(7);
            view.RefreshAll();
            Assert.Equal(new[] { 0, 1, 2, 1, 0, 1, 2 }, view.Inits);
            Assert.Equal("Row2", view.GetByDataIndex(2).GameObject.name);
            Assert.Null(view.GetByDataIndex(3));

            // Appending two rows gives data indices 3 and 4.
            view.Add(2);
            Assert.Equal(5, content.childCount);
            Assert.Equal(4, view.GetByDataIndex(4).DataIndex);

            view.SetScrollbarValue(0f);
            // The second argument is a duration: the value moves from 0 to 1 over 0.5 s, is
            // between 0.3 and 0.7 at 0.25 s, and is exactly 1 after 0.75 s.
            view.SetScrollbarValue(1f, 0.5f);
            EngineHost.RunFor(0.25f);
            Assert.InRange(view.GetScrollbarValue(), 0.3f, 0.7f);
            EngineHost.RunFor(0.5f);
            Assert.Equal(1f, view.GetScrollbarValue());

            // Reset calls OnDestroyElement for every row in order; the children disappear after
            // the next frame.
            view.Reset();
            EngineHost.RunFrame();
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, view.Destroys);
            Assert.Equal(0, content.childCount);
        }

        [Fact]
        public void MultiListPicksPrefabPerIndexAndRebuildsOnlyOnReinit()
        {
            UIMultiSmartScrollViewContent multi = NewList<UIMultiSmartScrollViewContent>(out Transform content);
            MultiView view = new MultiView(multi.transform);
            view.InitList(false);
            // Instantiated rows keep their prefab's name as a prefix, which shows which prefab
            // each index used.
            Assert.StartsWith("ScrollRow0", view.GetByDataIndex(0).GameObject.name);
            Assert.StartsWith("ScrollRow1", view.GetByDataIndex(1).GameObject.name);

            view.Count = 2;
            // Without reinit, lowering the count to 2 leaves the old elements in place, so index 3
            // is still found.
            view.InitList(false);
            Assert.NotNull(view.GetByDataIndex(3));
            // Reinit destroys all four old elements and builds only two.
            view.InitList(true);
            Assert.Null(view.GetByDataIndex(2));
            Assert.Equal(new[] { 0, 1, 2, 3 }, view.Destroys);

            // The new element has index 2, which is even, so it uses ScrollRow0.
            view.Add(1);
            Assert.StartsWith("ScrollRow0", view.GetByDataIndex(2).GameObject.name);
            Assert.True(RunUntilDone(view.WaitForFinishInitializeElementAsync()));
            Assert.Equal(3, content.childCount);
            // Without a duration the value is set at once.
            view.SetScrollbarValue(0.25f);
            Assert.Equal(0.25f, view.GetScrollbarValue());
            view.Reset();
            EngineHost.RunFrame();
            Assert.Equal(0, content.childCount);
        }

        [Fact]
        public void MapLaysElementsOutInRowsAndScrollsIn2D()
        {
            UIMapScrollViewContent map = NewList<UIMapScrollViewContent>(out Transform content);
            // Two columns put the three elements into two rows.
            map.ColumnCount = 2;
            MapView view = new MapView(map.transform);
            List<Vector2> values = new List<Vector2>();
            view.Listen(values.Add);
            view.InitMap(null);
            Assert.True(RunUntilDone(view.WaitForFinishInitializeElementAsync()));

            // Worked layout: the second column starts at x = 100 + 10 = 110, the second row at y =
            // -(40 + 10) = -50, and the content is 2 × 110 = 220 wide and 2 × 50 = 100 high.
            Assert.Equal(new Vector2(110, 0), ((RectTransform)content.GetChild(1)).anchoredPosition);
            Assert.Equal(new Vector2(0, -50), ((RectTransform)content.GetChild(2)).anchoredPosition);
            Assert.Equal(new Vector2(220, 100), ((RectTransform)content).sizeDelta);

            // A 2D scroll over 0.2 s ends exactly on target by 0.3 s, and the listener receives
            // more than one value along the way.
            view.SetScrollbarValue(new Vector2(0.5f, 0.2f), 0.2f);
            EngineHost.RunFor(0.3f);
            Assert.Equal(new Vector2(0.5f, 0.2f), view.GetScrollbarValue());
            Assert.True(values.Count > 1);
        }

        [Fact]
        public void ToggleRulesInSingleAndMultiMode()
        {
            ListView view = new ListView(NewList<UIToggleScrollViewContent>(out _).transform);
            Action<int> click = i => EngineHost.Click(view.GetByDataIndex(i).GameObject);
            Func<int, bool> isOn = i => view.GetByDataIndex(i).GameObject.transform.Find("Selected").gameObject.activeSelf;

            // Single mode without empty selection starts with nothing selected (-1), even with the
            // default preselected 0.
            view.InitToggle(true, false, 0, null);
            Assert.Equal(-1, view.SingleSelectedIndex);
            click(1);
            Assert.Equal(1, view.SingleSelectedIndex);
            Assert.True(isOn(1));
            // Clicking the selected row again keeps it selected.
            click(1);
            Assert.Equal(1, view.SingleSelectedIndex);
            click(2);
            Assert.Equal(2, view.SingleSelectedIndex);
            Assert.False(isOn(1));
            // Index 3 is beyond the count of 3 and is ignored.
            view.ClickIndex(3, false);
            Assert.Equal(2, view.SingleSelectedIndex);

            // Allowing empty selection lets a second click on row 0 deselect it, back to -1.
            view.InitToggle(true, true, 0, null);
            click(0);
            click(0);
            Assert.Equal(-1, view.SingleSelectedIndex);
            Assert.False(isOn(0));

            view.Count = 4;
            // Multi mode with a maximum of 2, and a pre-check that refuses row 2; row 0 starts
            // selected, so after clicking 1 the limit is reached and clicking 3 is refused.
            view.InitToggle(false, false, 2, (index, on) => index != 2);
            click(1);
            click(3);
            Assert.Equal(new HashSet<int> { 0, 1 }, view.MultiSelected);
            // Deselecting 0 frees a slot, so 3 can then be added.
            click(0);
            click(3);
            Assert.Equal(new HashSet<int> { 1, 3 }, view.MultiSelected);
            Assert.True(isOn(3));
            // Clicking 1 removes it, row 2 is refused by the pre-check, and -1 and 4 are out of
            // range, which leaves only 3.
            click(1);
            click(2);
            view.ClickIndex(-1, false);
            view.ClickIndex(4, false);
            Assert.Equal(new HashSet<int> { 3 }, view.MultiSelected);
            Assert.False(isOn(1));

            // A row chosen beforehand shows on, and its click hands the pre-check "on".
            var handed = new List<(int, bool)>();
            view.InitToggle(false, false, 2, (index, on) => { handed.Add((index, on)); return true; }, 2);
            // Re-initializing replaces the earlier selection: only row 2 is on.
            Assert.Equal(new[] { false, false, true, false }, new[] { isOn(0), isOn(1), isOn(2), isOn(3) });
            click(2);
            Assert.Equal(new[] { (2, true) }, handed);
            Assert.False(isOn(2));
        }
    }
}
