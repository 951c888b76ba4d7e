/*
 * Holds one daily competition row (an integer id and show count plus three strings) and moves it
 * to and from a Thrift protocol using field IDs 10 through 50 in steps of ten. Every property
 * setter raises its flag in __isset. Write and ToString emit an integer field whenever its flag is
 * set, and a string field only when it is both flagged and non-null. Read loops to the Stop
 * marker, matching fields by ID and wire type, skipping the rest, and assigning through the
 * setters so the flags mirror the input.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 每日竞赛表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class DailyCompetitionConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The properties below are the only path that pairs a value change with its __isset flag.
    /// </summary>
    private int _id;
    private int _showCount;
    private string _winningRank;
    private string _fishImage;
    private string _fishName;

    /// <summary>
    /// 
    /// <para>
    /// ID
    /// </para>
    /// </summary>
    public int Id
    {
      get
      {
        return _id;
      }
      set
      {
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 排行榜显示数量
    /// </para>
    /// </summary>
    public int ShowCount
    {
      get
      {
        return _showCount;
      }
      set
      {
        __isset.showCount = true;
        this._showCount = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 获奖名次描述
    /// </para>
    /// </summary>
    public string WinningRank
    {
      get
      {
        return _winningRank;
      }
      set
      {
        __isset.winningRank = true;
        this._winningRank = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 奖励鱼图片
    /// </para>
    /// </summary>
    public string FishImage
    {
      get
      {
        return _fishImage;
      }
      set
      {
        __isset.fishImage = true;
        this._fishImage = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 奖励鱼名称
    /// </para>
    /// </summary>
    public string FishName
    {
      get
      {
        return _fishName;
      }
      set
      {
        __isset.fishName = true;
        this._fishName = value;
      }
    }


    /// <summary>
    /// All five flags start false, so a fresh instance writes only the Stop marker. Read sets flags
    /// but never clears them.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool showCount;
      public bool winningRank;
      public bool fishImage;
      public bool fishName;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // A field ID not in the switch, for example 60, falls to default and is skipped, so
          // input with extra fields still reads.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The assignment goes through the setter, which is what marks the field as read.
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ShowCount = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              // Strings must arrive as the String wire type. An integer under ID 30 is skipped,
              // and WinningRank keeps its prior value.
              if (field.Type == Thrift.Protocol.TType.String) {
                WinningRank = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.String) {
                FishImage = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.String) {
                FishName = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Runs even when a read throws, so the depth count stays balanced.
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DailyCompetitionConfig");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field; this works because each block resets Name, Type
        // and ID before WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.showCount) {
          field.Name = "showCount";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ShowCount);
          oprot.WriteFieldEnd();
        }
        // Setting WinningRank to null still raises its flag, but the null check keeps the field
        // out of the output.
        if (WinningRank != null && __isset.winningRank) {
          field.Name = "winningRank";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(WinningRank);
          oprot.WriteFieldEnd();
        }
        if (FishImage != null && __isset.fishImage) {
          field.Name = "fishImage";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(FishImage);
          oprot.WriteFieldEnd();
        }
        if (FishName != null && __isset.fishName) {
          field.Name = "fishName";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(FishName);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends Read's field loop on the receiving side, so it must follow the last
        // field and precede WriteStructEnd.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("DailyCompetitionConfig(");
      // __first places ", " only between shown fields. With Id 1, ShowCount 10 and FishName "a"
      // set, the result is "DailyCompetitionConfig(Id: 1, ShowCount: 10, FishName: a)".
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.showCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ShowCount: ");
        __sb.Append(ShowCount);
      }
      if (WinningRank != null && __isset.winningRank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WinningRank: ");
        __sb.Append(WinningRank);
      }
      if (FishImage != null && __isset.fishImage) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FishImage: ");
        __sb.Append(FishImage);
      }
      if (FishName != null && __isset.fishName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FishName: ");
        __sb.Append(FishName);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
