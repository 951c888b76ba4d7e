/*
 * Holds the scene-wide manager components, all looked up on the GameObject named "GameContext".
 * InitManager must run before InitAtomManager, which starts the analytics manager that InitManager
 * found.
 */
using UnityEngine;

/// <summary>
/// 数据管理器的集合
/// </summary>
public class DManager
{
    /// <summary>
    /// 表格数据管理器
    /// </summary>
    public DataTableManager DDataTableManager;

    /// <summary>
    /// 辅助工具管理器
    /// </summary>
    public GameUtilManager GameUtilManager;

    /// <summary>
    /// 数据训练 管理器
    /// </summary>
    public DBIManager DBIManager;

    /// <summary>
    /// 镜头 管理器
    /// </summary>
    public CameraManager CameraManager;

    /// <summary>
    /// 实体初始化
    /// </summary>
    public void InitManager()
    {
        GameObject ob = null;

        ob = GameObject.Find("GameContext");
        // If GameContext is not found, every manager field stays null and nothing is logged. A
        // missing component is logged, and the lookup then goes on to the next one.
        if (ob != null)
        {
            this.DDataTableManager = ob.GetComponent<DataTableManager>();
            if (this.DDataTableManager == null)
            {
                Debug.LogError("Do not have DataTableManager.");
            }
            this.GameUtilManager = ob.GetComponent<GameUtilManager>();
            if (this.GameUtilManager == null)
            {
                Debug.LogError("Do not have GameUtilManager.");
            }

            this.CameraManager = ob.GetComponent<CameraManager>();
            if (this.CameraManager == null)
            {
                Debug.LogError("Do not have CameraManager.");
            }

            this.DBIManager = ob.GetComponent<DBIManager>();
            if (this.DBIManager == null)
            {
                Debug.LogError("Do not have DBIManager.");
            }
        }
    }

    public void InitAtomManager()
    {
        // Throws a NullReferenceException if InitManager did not find the analytics component.
        this.DBIManager.Init();
    }
}
