// The hidden, load-surviving object whose Update runs Main's frame.
using UnityEngine;

/// <summary>
/// Main.Start adds it to an object of its own; its Update is the per-frame call of the framework.
/// </summary>
internal sealed class MainDriver : MonoBehaviour
{
    private void Update()
    {
        Main.Tick();
    }
}
