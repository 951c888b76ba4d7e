/*
 * Empty MonoBehaviour whose only role shown is implementing IRigidbody2D.
 */
using UnityEngine;
using ECMath;

public class URigidbody2D : MonoBehaviour, IRigidbody2D
{
    public URigidbody2D()
    {
    }
}
