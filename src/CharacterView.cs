/*
 * Shows and sizes an axe range display through a TestAxe found among the view's children. The
 * component is looked up on first use and cached; if none is found, both methods do nothing and
 * the lookup is tried again on the next call.
 */
using ECS;
using FishRun;
using LockStep;
using UnityEngine;

/// <summary>
/// 角色 视图组件
/// </summary>
public class CharacterView : UView
{
    private TestAxe _testAxe;

    public void SetAxeRange(float maxDist, float minDist, float angle)
    {
        if (!_testAxe)
        {
            _testAxe = GetComponentInChildren<TestAxe>();
        }
        if (_testAxe)
        {
            _testAxe.dist_max = maxDist;
            _testAxe.dist_min = minDist;
            _testAxe.anglefov = angle;
        }
    }

    public void ShowAxeRange(bool isShow)
    {

        if (!_testAxe)
        {
            _testAxe = GetComponentInChildren<TestAxe>();
        }
        if (_testAxe)
        {
            _testAxe.IsShow = isShow;
        }
    }
}
