/*
 * Inspector-filled map data: world bounds and a list of rectangles, each packed as bottom-left x,y
 * and top-right z,w.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishRun
{
    public class RandomRects : MonoBehaviour
    {
        [Header("地图大小 x,y:左下角点坐标,z,w:右上角点坐标")]
        public Vector4 worldSize;
        [Header("Rects ： x,y：左下角点坐标,z,w:右上角点坐标")]
        public List<Vector4> Rects;
    }
}
