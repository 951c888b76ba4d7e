/*
 * Runtime checks that report through Unity's error log; the null checks only log and let the
 * caller continue, while a false AssertTrue logs and then throws.
 */
using System;
using UnityEngine;

namespace Framework.Utils
{
    public class AssertUtil
    {
        public static void AssertNotNull(object obj)
        {
            if (obj == null)
                Debug.LogError(typeof(object) + " is null");
        }

        public static void AssertNotNull(string objname, object obj)
        {
            if (obj == null)
                Debug.LogError(objname + " is null");
        }

        public static void AssertTrue(string msg, bool result)
        {
            if (!result)
            {
                Debug.LogError(msg + " invalid");

                throw new Exception("assert exp: " + msg);
            }
        }
    }
}
