namespace Config
{
  /// <summary>
  /// <para>
  /// 鱼嘴类型（FishConfig.mouthType，按 i32 读写；代码不使用任何成员名）
  /// </para>
  /// </summary>
  public enum MouthType
  {
  }
}
