// MonoSingleton<T>: SingletonMono<T> under the lower-case name `instance` that AudioManager's users call.
using UnityEngine;

/// <summary>
/// The same scene-wide singleton as SingletonMono<T> (found in the scene, else created on a new
/// GameObject): `instance` and `Instance` return the same object.
/// </summary>
public class MonoSingleton<T> : SingletonMono<T> where T : MonoBehaviour
{
    public static T instance
    {
        get { return Instance; }
    }
}
