/*
 * Returns the runtime type name, so a derived instance reports its own class rather than T.
 */
using UnityEngine;

public class Helper {

    public static string GetClassName<T>(T c)
    {
        return c.GetType().Name;
    }
}
