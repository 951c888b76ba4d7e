/*
 * An empty MonoBehaviour for rocks, with no fields or methods.
 */
using UnityEngine;
using Debuger;


public class URock : MonoBehaviour {
}
