using UnityEngine;

public class TestCircle : MonoBehaviour
{

    public LineRenderer LR;

    public int n;//边数
    public float r;//半径
    private float x;
    private float y;

    // Use this for initialization
    void Start()
    {
        LR = GetComponent<LineRenderer>();
        LR.positionCount = n + 1; //线段上点的数目
        LR.startColor = Color.white;//设置起始点颜色
        LR.endColor = Color.white;//设置终点颜色
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < n + 1; i++)
        {
            // Point i sits at 360·i/n degrees from +Z on the XZ plane. The extra point n repeats
            // point 0 to close the loop, so n of 4 and r of 1 draw a square.
            x = Mathf.Sin(360f * i / n * Mathf.Deg2Rad) * r;
            y = Mathf.Cos(360f * i / n * Mathf.Deg2Rad) * r;

            LR.SetPosition(i, new Vector3(x + transform.position.x, 0, y + transform.position.z));
        }
    }
}
