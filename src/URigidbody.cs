/*
 * Empty MonoBehaviour whose only role shown is implementing IRigidbody.
 */
using UnityEngine;
using ECMath;

public class URigidbody : MonoBehaviour, IRigidbody
{
    public URigidbody()
    {
    }
}
