using UnityEngine;
using System;
using Garmerio;
using WELRARIO.Network;
namespace Obsolete
{
    /// <summary>
    /// 为entity 添加 ai 行为
    /// </summary>
    public class AIComponent : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
