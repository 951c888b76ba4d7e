/*
 * Drives a shader-based highlight that shrinks onto a UI element. SetTarget converts the target's
 * corners into UIRoot canvas coordinates and writes the hole center and a starting size into the
 * Image material. It then starts RunAni, which eases the size each frame down to the target's
 * half-extents. Only one animation runs at a time, because a new target stops the previous
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidanceMask : MonoBehaviour
{
    RectTransform _target;
    Canvas _canvas;
    Vector4 _center;
    Vector3[] _corners = new Vector3[4];
    float _targetOffsetX;
    float _targetOffsetY;
    Material _material;
    float _currentOffsetX;
    float _currentOffsetY;

    /// <summary>
    /// SmoothDamp settings: the time in seconds to approach the target, and per-axis velocities
    /// that SmoothDamp updates by reference across frames.
    /// </summary>
    float _shrinkTime = 0.3f;
    float _shrinkVelocityX = 100;
    float _shrinkVelocityY = 100;

    private Coroutine _handle;

    /// <summary>
    /// Converts a point into the canvas RectTransform's local space, using a Camera component taken
    /// from the canvas object.
    /// </summary>
    Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out pos);
        return pos;
    }

    void Awake()
    {
        _canvas = GameObject.Find("UIRoot").GetComponent<Canvas>();
        _material = GetComponent<Image>().material;
    }

    /// <summary>
    /// A null target only clears _target; the material keeps its previous values.
    /// </summary>
    public void SetTarget(RectTransform target, bool isSquare)
    {
        _target = target;

        if (_target == null)
        {
            return;
        }

        _target.GetWorldCorners(_corners);

        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right. Square mode
        // therefore uses half the width (corners 0 to 3) and half the height (0 to 1). Otherwise
        // half the diagonal (0 to 2) becomes the X size and Y is 0.
        if (isSquare)
        {
            _targetOffsetX = Vector2.Distance(WorldToCanvasPos(_canvas, _corners[0]), WorldToCanvasPos(_canvas, _corners[3])) / 2;
            _targetOffsetY = Vector2.Distance(WorldToCanvasPos(_canvas, _corners[0]), WorldToCanvasPos(_canvas, _corners[1])) / 2;
        }
        else
        {
            _targetOffsetX = Vector2.Distance(WorldToCanvasPos(_canvas, _corners[0]), WorldToCanvasPos(_canvas, _corners[2])) / 2;
            _targetOffsetY = 0;
        }

        float x = _corners[0].x + (_corners[3].x - _corners[0].x) / 2.0f;
        float y = _corners[0].y + (_corners[1].y - _corners[0].y) / 2.0f;
        Vector3 pos = new Vector3(x, y, 0);

        Vector2 vec2 = WorldToCanvasPos(_canvas, pos);
        Vector4 center = center = new Vector4(vec2.x, vec2.y, 0, 0);

        _material = GetComponent<Image>().material;
        _material.SetVector("_Center", center);

        RectTransform canvasRect = _canvas.transform as RectTransform;
        if (canvasRect != null)
        {
            // Reuses _corners for the canvas corners. The start size is the largest distance from
            // the center to the even-indexed corners for X and to the odd-indexed corners for Y,
            // never smaller than the size left over from the previous target.
            canvasRect.GetWorldCorners(_corners);

            for (int i = 0; i < _corners.Length; i++)
            {
                if (i % 2 == 0)
                {
                    _currentOffsetX = Mathf.Max(Vector3.Distance(WorldToCanvasPos(_canvas, _corners[i]), vec2), _currentOffsetX);
                }
                else
                {
                    _currentOffsetY = Mathf.Max(Vector3.Distance(WorldToCanvasPos(_canvas, _corners[i]), vec2), _currentOffsetY);
                }
            }
        }

        _material.SetFloat("_SliderX", _currentOffsetX);
        _material.SetFloat("_SliderY", _currentOffsetY);
        _material.SetInt("_Square", isSquare ? 1 : 0);

        if (_handle != null)
            StopCoroutine(_handle);

        _handle = StartCoroutine(RunAni());
    }

    /// <summary>
    /// Each frame moves X and Y by SmoothDamp. An axis counts as finished once a step would change
    /// it by 0.5 or less, so the final value can stop just short of the target.
    /// </summary>
    IEnumerator RunAni()
    {
        bool isEndX = false;
        bool isEndY = false;

        while (!isEndX || !isEndY)
        {
            float valueX = Mathf.SmoothDamp(_currentOffsetX, _targetOffsetX, ref _shrinkVelocityX, _shrinkTime);
            float valueY = Mathf.SmoothDamp(_currentOffsetY, _targetOffsetY, ref _shrinkVelocityY, _shrinkTime);

            isEndX = isEndY = true;
            if (Mathf.Abs(valueX - _currentOffsetX) > 0.5f)
            {
                _currentOffsetX = valueX;
                _material.SetFloat("_SliderX", _currentOffsetX);
                isEndX = false;
            }
            if (Mathf.Abs(valueY - _currentOffsetY) > 0.5f)
            {
                _currentOffsetY = valueY;
                _material.SetFloat("_SliderY", _currentOffsetY);
                isEndY = false;
            }

            // Yielding 0 waits one frame.
            yield return 0;
        }
    }
}
