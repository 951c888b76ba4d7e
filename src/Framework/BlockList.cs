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
            RunNext();
        }

        private void RunNext()
        {
            _current++;
            if (_current >= _nodes.Count)
            {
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
            }, null);
        }
    }
}
