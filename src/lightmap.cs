using UnityEngine;

/// <summary>
/// Holds only an inspector-assigned texture array and has no runtime behaviour.
/// </summary>
public class lightmap : MonoBehaviour
{

    public Texture2D[] textures;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
