/*
 * Classifies a float's sign with a 1e-8 dead zone, giving 0 near zero and otherwise 1 or -1.
 */
using UnityEngine;
public class MathTool
{
    public static int dblcmp(float a)
    {
        if (Mathf.Abs(a) < 1e-8)
            return 0;
        return a > 0 ? 1 : -1;
    }
}
