// Runs start-up steps one after another: each step starts when the one before it has called complete.
using System;
using System.Collections.Generic;

namespace Framework
{
    public class BlockList
    {
        private readonly List<IBlockItem> _nodes = new List<IBlockItem>();
        private Action _onDone;
        private int _current = -1;

        /// <summary>
        /// Share of the list done, from 0 to 1: finished steps plus the progress the running one last
        /// reported.
        /// </summary>
        public float progress { get; private set; }

        public void addNode(IBlockItem item)
        {
            if (item != null)
            {
                _nodes.Add(item);
            }
        }

        /// <summary>
        /// onDone fires once, after the last step has completed (at once for an empty list).
        /// </summary>
        public void run(Action onDone)
        {
            _onDone = onDone;
            _current = -1;
            progress = 0f;
            RunNext();
        }

        private void RunNext()
        {
            _current++;
            if (_current >= _nodes.Count)
            {
                progress = 1f;
                Action done = _onDone;
                _onDone = null;
                if (done != null)
                {
                    done();
                }
                return;
            }

            int index = _current;
            bool completed = false;
            _nodes[index].Run(() =>
            {
                // A step that calls complete twice must not skip the next one.
                if (completed || index != _current)
                {
                    return;
                }
                completed = true;
                RunNext();
            }, (float value) =>
            {
                if (!completed && index == _current && _nodes.Count > 0)
                {
                    progress = (index + Math.Max(0f, Math.Min(1f, value))) / _nodes.Count;
                }
            });
        }
    }
}
