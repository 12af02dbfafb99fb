// Stand-in for LoopScrollRect (LoopVerticalScrollRect, LoopHorizontalScrollRect): a recycling list
// that shows a window of totalCount items as cells instantiated from a prefab under content; each
// cell is told its item by the message ScrollCellIndex(int), as the asset's default data source
// does. There is no layout, so the window is visibleCells long (a screen's worth) and the normalized
// position picks where it starts. RefillCells fills at once; RefreshCells re-binds the cells shown;
// missing cells are added in LateUpdate, as the asset does when its viewport has room.
// The cell prefab is a scene value: prefabSource.prefabName, or when that is empty an entry
// "<OwnerType>.<field>": "<Resources prefab path>" in src/Resources/LoopScrollPrefabs.json, where
// OwnerType.field is the game's field that holds this list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public class LoopScrollPrefabSource
    {
        public string prefabName = "";
        public int poolSize = 5;
    }

    public abstract class LoopScrollDataSource
    {
        public abstract void ProvideData(Transform transform, int idx);
    }

    public class LoopScrollSendIndexSource : LoopScrollDataSource
    {
        public static readonly LoopScrollSendIndexSource Instance = new LoopScrollSendIndexSource();
        public override void ProvideData(Transform transform, int idx) => transform.SendMessage("ScrollCellIndex", idx);
    }

    public abstract class LoopScrollRect : UIBehaviour
    {
        public LoopScrollPrefabSource prefabSource = new LoopScrollPrefabSource();
        public int totalCount;
        [NonSerialized] public LoopScrollDataSource dataSource = LoopScrollSendIndexSource.Instance;
        public RectTransform content;
        /// <summary>Stand-in only: how many cells the missing viewport would hold.</summary>
        public int visibleCells = 10;

        readonly List<GameObject> cells = new List<GameObject>();
        readonly List<GameObject> pool = new List<GameObject>();
        GameObject prefab;
        int start;
        float position; // 0 at the first item, 1 at the last (vertical lists count 1 at the top)
        bool warned;

        protected abstract bool Vertical { get; }

        public float horizontalNormalizedPosition { get => Vertical ? 0 : position; set { if (!Vertical) ScrollTo(value); } }

        /// <summary>Removes every cell and empties the list (totalCount 0), as the asset does.</summary>
        public void ClearCells()
        {
            start = 0;
            totalCount = 0;
            foreach (var cell in cells.ToList()) Return(cell);
        }

        /// <summary>Shows the items from offset on, in new cells.</summary>
        public void RefillCells(int offset = 0)
        {
            foreach (var cell in cells.ToList()) Return(cell);
            start = Math.Max(0, offset);
            Fill();
        }

        /// <summary>Tells the cells shown their items again; cells past the end go.</summary>
        public void RefreshCells()
        {
            if (!isActiveAndEnabled) return;
            for (int i = 0; i < cells.Count; i++)
            {
                if (start + i < totalCount) dataSource.ProvideData(cells[i].transform, start + i);
                else { Return(cells[i]); i--; }
            }
        }

        void LateUpdate() => Fill();

        void Fill()
        {
            var end = Math.Min(totalCount, start + visibleCells);
            while (start + cells.Count < end)
            {
                var cell = NewCell();
                if (cell == null) return;
                cells.Add(cell);
                dataSource.ProvideData(cell.transform, start + cells.Count - 1);
            }
        }

        void ScrollTo(float value)
        {
            position = Mathf.Clamp01(value);
            var room = Math.Max(0, totalCount - visibleCells);
            var newStart = (int)Math.Round(position * room);
            if (newStart == start) return;
            start = newStart;
            RefreshCells();
        }

        GameObject NewCell()
        {
            if (pool.Count > 0)
            {
                var reused = pool[0];
                pool.RemoveAt(0);
                reused.transform.SetParent(content != null ? content : transform, false);
                reused.transform.SetAsLastSibling();
                reused.SetActive(true);
                return reused;
            }
            if (prefab == null)
            {
                var name = PrefabName();
                prefab = string.IsNullOrEmpty(name) ? null : Resources.Load<GameObject>(name);
                if (prefab == null)
                {
                    if (!warned) Debug.LogWarning("LoopScrollRect '" + gameObject.name + "': no cell prefab known (see LoopScrollPrefabs.json)");
                    warned = true;
                    return null;
                }
            }
            return Instantiate(prefab, content != null ? content : transform);
        }

        void Return(GameObject cell)
        {
            cells.Remove(cell);
            cell.SetActive(false);
            cell.transform.SetParent(transform, false);
            pool.Add(cell);
        }

        string PrefabName()
        {
            if (!string.IsNullOrEmpty(prefabSource?.prefabName)) return prefabSource.prefabName;
            var map = Resources.Load<TextAsset>("LoopScrollPrefabs");
            if (map == null) return null;
            var names = JsonConvert.DeserializeObject<Dictionary<string, string>>(map.text);
            for (var t = transform; t != null; t = t.parent)
                foreach (var owner in t.GetComponents<MonoBehaviour>())
                    for (var type = owner.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                        foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (ReferenceEquals(f.GetValue(owner), this)
                                && (names.TryGetValue(owner.GetType().Name + "." + f.Name, out var found) || names.TryGetValue(type.Name + "." + f.Name, out found)))
                                return found;
            return null;
        }
    }

    public class LoopVerticalScrollRect : LoopScrollRect
    {
        protected override bool Vertical => true;
    }

    public class LoopHorizontalScrollRect : LoopScrollRect
    {
        protected override bool Vertical => false;
    }
}
