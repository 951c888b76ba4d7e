/*
 * Cycles a Projector's shadow texture through the frames array at fps frames per second, wrapping
 * back to the first frame after the last.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour
{
    public Texture2D[] frames;
    public float fps = 30f;

    private int _frameIndex;
    private Projector _projector;

    private void Start()
    {
        _projector = GetComponent<Projector>();
        InvokeRepeating("NextFrame", 0f, 1f / fps);
    }

    private void NextFrame()
    {
        _projector.material.SetTexture("_ShadowTex", frames[_frameIndex]);
        // With 4 frames the index runs 0, 1, 2, 3, 0, and so on.
        _frameIndex = (_frameIndex + 1) % frames.Length;
    }
}
