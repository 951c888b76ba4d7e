using UnityEngine;

public class SeasonManager : MonoBehaviour
{
    public SeasonEnum SeasonObj = SeasonEnum.None;

    public bool IsStart = false;

    private float _time;

    /// <summary>
    /// Set on the scene object like the stage speeds; at 0 the stage changes every frame.
    /// </summary>
    public float _stage1Time;
    public float _stage2Time;

    public float _stage1Speed;
    public float _stage2Speed;

    public float SpeedArg= 1;

    private MapStruct _mapStruct;

    // Use this for initialization
    void Start()
    {
        // Reads the tables in Start, which assumes they finished loading first.
        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
    }

    public void StartCalculate()
    {
        SeasonObj = SeasonEnum.Stage1;
        IsStart = true;

        _time = _stage1Time;
        SpeedArg = _stage1Speed;
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    private void ChangeState()
    {
        if (SeasonObj == SeasonEnum.Stage1)
        {
            SeasonObj = SeasonEnum.Stage2;

            _time = _stage2Time;
            SpeedArg = _stage2Speed;
        }
        else if(SeasonObj == SeasonEnum.Stage2)
        {
            SeasonObj = SeasonEnum.Stage1;

            _time = _stage1Time;
            SpeedArg = _stage1Speed;
        }

        Debug.Log("Season: " + SeasonObj);
    }


    // Update is called once per frame
    void Update()
    {
        if (IsStart)
        {
            _time -= Time.deltaTime;
            // The new stage's time replaces the countdown, so any overshoot past zero is dropped.
            if (_time <= 0)
            {
                ChangeState();
            }
        }
    }

    /// <summary>
    /// SpeedArg keeps its last stage value after Clear.
    /// </summary>
    public void Clear()
    {
        SeasonObj = SeasonEnum.None;
        IsStart = false;
    }
}
