/*
 * Instance returns the cached component. Failing that, it returns the first active T found in the
 * scene, and failing that, it creates a new GameObject named after T and adds T to it. The cache
 * is static per T. Because T is a MonoBehaviour, the null check uses Unity's overloaded equality,
 * so a destroyed instance triggers a new lookup.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour {
    protected static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                //如果场景上有 制造出来的对象 就不用在new了
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance != null) {
                    return _instance;
                }
                GameObject obj = new GameObject(typeof(T).ToString());
                _instance = obj.AddComponent<T>();
            }
            return _instance;
        }
    }
}
