// Stand-in for the Unity engine (headless): AsyncOperation; every operation of the stand-in is finished when returned.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
    }
}
