/*
 * Samples a looping polyline of local points, transformed by a matrix captured in Awake; call
 * UpdateMatrix after the transform changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenPath : MonoBehaviour {

    public List<Vector3> Paths;

    private Matrix4x4 m_matrix;

    void Awake() {
        UpdateMatrix();
    }

    public void UpdateMatrix() {
        m_matrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
    }

    Vector3 GetPos(int index) {
        return Paths[index % Paths.Count];
    }

    public Vector3 Evaluate(float t) {
        var p = m_matrix.MultiplyPoint(LocalEvaluate(t));
        return p;
    }

    public Vector3 LocalEvaluate(float t) {

        // E.g. 4 points and t 0.6 give v 2.4, which is 40% of the way from point 2 to point 3; the
        // last segment wraps back to point 0.
        float v = t * Paths.Count;

        Vector3 from = GetPos((int)v);
        Vector3 to = GetPos((int)v + 1);
        Vector3 p = Vector3.Lerp(from, to, (v - (int)v));

        return p;
    }
}
