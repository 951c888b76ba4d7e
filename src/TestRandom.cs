/*
 * Seeds RandomHelper with 10 and logs 100 floats drawn between 1 and 3 at start.
 */
using UnityEngine;

public class TestRandom : MonoBehaviour
{

    private void Start()
    {
        RandomHelper.InitSeed(10);
        for (int i = 0; i < 100; i++)
        {
            float rand = RandomHelper.Range(1.0f,3.0f);
            Debug.Log(rand);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
