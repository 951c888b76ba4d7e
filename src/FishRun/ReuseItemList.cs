using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    /// <summary>
    /// A vertical list on a ScrollRect that shows many entries with only as many row objects as
    /// fit the view. The content is sized for all entries; as it scrolls, rows that leave the view
    /// are moved to the entries coming in and refilled through the listener. Entry i sits at
    /// y = -i * itemHeight in the content and is shown by row i % rowCount.
    /// </summary>
    public class ReuseItemList : MonoBehaviour
    {
        /// <summary>
        /// Supplies the list: row height, entry count, the row objects and their contents.
        /// </summary>
        public interface IReuseItemListListener
        {
            float GetItemHeight();

            int GetTotalCount();

            /// <summary>
            /// Creates up to count rows under contentTransform; it may return fewer.
            /// </summary>
            List<RectTransform> CreateReuseItems(RectTransform contentTransform, int count);

            /// <summary>Fills row listIndex with entry itemIndex.</summary>
            void OnSetItem(int itemIndex, int listIndex);
        }

        private IReuseItemListListener _listener;
        private ScrollRect _scroll;
        private RectTransform _content;
        private List<RectTransform> _rows = new List<RectTransform>();
        // Entry each row shows now, -1 for none.
        private int[] _shown = new int[0];
        private float _itemHeight;
        private int _total;

        /// <summary>
        /// Builds the list from the listener: sizes the content for every entry, asks for the rows
        /// that fit the view (plus one for the partly visible row) and fills them from the top.
        /// Calling it again rebuilds the list with the listener's current entries.
        /// </summary>
        public void StartInit(IReuseItemListListener listener)
        {
            _listener = listener;
            if (_scroll == null)
            {
                _scroll = GetComponent<ScrollRect>();
                if (_scroll != null)
                {
                    _scroll.onValueChanged.AddListener(OnScroll);
                }
            }
            _content = _scroll != null && _scroll.content != null ? _scroll.content : (RectTransform)transform;
            _itemHeight = Mathf.Max(1f, listener.GetItemHeight());
            _total = Mathf.Max(0, listener.GetTotalCount());

            Vector2 size = _content.sizeDelta;
            _content.sizeDelta = new Vector2(size.x, _total * _itemHeight);

            int fit = Mathf.CeilToInt(ViewHeight() / _itemHeight) + 1;
            List<RectTransform> rows = listener.CreateReuseItems(_content, fit);
            _rows = rows ?? new List<RectTransform>();
            _shown = new int[_rows.Count];
            for (int i = 0; i < _shown.Length; i++)
            {
                _shown[i] = -1;
            }
            Refresh();
        }

        /// <summary>
        /// Scrolls back to the first entry.
        /// </summary>
        public void ScrollToTop()
        {
            if (_content == null)
            {
                return;
            }
            if (_scroll != null)
            {
                _scroll.StopMovement();
            }
            _content.anchoredPosition = new Vector2(_content.anchoredPosition.x, 0f);
            Refresh();
        }

        private void OnScroll(Vector2 normalizedPosition)
        {
            Refresh();
        }

        private float ViewHeight()
        {
            RectTransform view = _scroll != null && _scroll.viewport != null ? _scroll.viewport : (RectTransform)transform;
            return view.rect.height;
        }

        // Shows the entries from the first one at or above the top of the view.
        private void Refresh()
        {
            if (_listener == null || _rows.Count == 0)
            {
                return;
            }
            int first = Mathf.FloorToInt(_content.anchoredPosition.y / _itemHeight);
            first = Mathf.Clamp(first, 0, Mathf.Max(0, _total - _rows.Count));
            for (int item = first; item < first + _rows.Count; item++)
            {
                int row = item % _rows.Count;
                RectTransform rowTransform = _rows[row];
                if (!rowTransform)
                {
                    continue;
                }
                if (item >= _total)
                {
                    rowTransform.gameObject.SetActive(false);
                    _shown[row] = -1;
                    continue;
                }
                rowTransform.gameObject.SetActive(true);
                rowTransform.anchoredPosition = new Vector2(rowTransform.anchoredPosition.x, -item * _itemHeight);
                if (_shown[row] != item)
                {
                    _shown[row] = item;
                    _listener.OnSetItem(item, row);
                }
            }
        }
    }
}
