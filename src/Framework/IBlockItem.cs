// One step of a BlockList: it calls complete once when it is done. BlockList reads no progress, so it passes null for it.
using System;

namespace Framework
{
    public interface IBlockItem
    {
        void Run(Action complete, Action<float> progress);
    }
}
