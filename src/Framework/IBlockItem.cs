// One step of a BlockList: it reports progress as it goes and calls complete once when it is done.
using System;

namespace Framework
{
    public interface IBlockItem
    {
        void Run(Action complete, Action<float> progress);
    }
}
