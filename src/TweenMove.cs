/*
 * Drives an object around a TweenPath, looping every duration seconds, and eases its position and
 * optional facing toward the sampled point.
 */
using UnityEngine;

public class TweenMove : MonoBehaviour {

    public TweenPath ThisTweenPath;

    public bool IsLookAt = false; //默认朝向

    private float time;
    public float duration = 1.0f;

    void Update() {

        Vector3 point = ThisTweenPath.Evaluate(time / duration);

        if (IsLookAt) {
            Vector3 dir = point - transform.position;
            Quaternion q = Quaternion.LookRotation(dir, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime);
        }

        // Lerping by deltaTime makes the object trail the point rather than sit on it.
        transform.position = Vector3.Lerp(transform.position, point, Time.deltaTime);
        time += Time.deltaTime;
        time %= duration;
    }
}
