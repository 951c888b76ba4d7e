/*
 * Holds one AI behavior record of thirteen numeric settings, ints and doubles, and converts it to
 * and from Thrift. Every setter raises the matching __isset flag, and Read dispatches on field ID
 * and wire type, assigning through the setters. Write and ToString walk the same fields in ID
 * order and include each one only when its flag is set. Because none of the fields can be null,
 * presence is tracked solely by the flags, so only __isset tells a value of 0 apart from an unset
 * field.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// PlayerAI表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class PlayerAIConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields default to 0 or 0.0; reading a record without a given field leaves that
    /// default, or any earlier value, in place.
    /// </summary>
    private int _id;
    private int _aIType;
    private double _SeePlayerRange;
    private double _SeeStarRange;
    private double _BigSize;
    private int _BigHPProportion;
    private int _SmallHPProportion;
    private int _InertiaMoveCD;
    /// <summary>
    /// Stored independently of TurboMaxCD, and this class enforces no ordering between them, so
    /// code using them as a range must handle a minimum above the maximum; the same holds for
    /// TurboMinRange and TurboMaxRange.
    /// </summary>
    private int _TurboMinCD;
    private int _TurboMaxCD;
    private double _TargetAngle;
    private double _TurboMinRange;
    private double _TurboMaxRange;

    /// <summary>
    /// 
    /// <para>
    /// AI的ID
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
        // Setters are the only members here that raise flags, apart from direct writes to the
        // public __isset struct; Read depends on this by assigning through properties rather than
        // backing fields.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// AI类型
    /// </para>
    /// </summary>
    public int AIType
    {
      get
      {
        return _aIType;
      }
      set
      {
        __isset.aIType = true;
        this._aIType = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 开始追玩家的范围
    /// </para>
    /// </summary>
    public double SeePlayerRange
    {
      get
      {
        return _SeePlayerRange;
      }
      set
      {
        // Range values are kept as given; a negative or NaN double is stored and written without
        // checks.
        __isset.SeePlayerRange = true;
        this._SeePlayerRange = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 开始往资源点的范围
    /// </para>
    /// </summary>
    public double SeeStarRange
    {
      get
      {
        return _SeeStarRange;
      }
      set
      {
        __isset.SeeStarRange = true;
        this._SeeStarRange = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 超过这个尺寸算大块头
    /// </para>
    /// </summary>
    public double BigSize
    {
      get
      {
        return _BigSize;
      }
      set
      {
        __isset.BigSize = true;
        this._BigSize = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 大块头生命比例，取整
    /// </para>
    /// </summary>
    public int BigHPProportion
    {
      get
      {
        return _BigHPProportion;
      }
      set
      {
        __isset.BigHPProportion = true;
        this._BigHPProportion = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 小块头生命比例，取整
    /// </para>
    /// </summary>
    public int SmallHPProportion
    {
      get
      {
        return _SmallHPProportion;
      }
      set
      {
        __isset.SmallHPProportion = true;
        this._SmallHPProportion = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 惯性移动CD
    /// </para>
    /// </summary>
    public int InertiaMoveCD
    {
      get
      {
        return _InertiaMoveCD;
      }
      set
      {
        __isset.InertiaMoveCD = true;
        this._InertiaMoveCD = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 加速这个功能随机的最小时间
    /// </para>
    /// </summary>
    public int TurboMinCD
    {
      get
      {
        return _TurboMinCD;
      }
      set
      {
        __isset.TurboMinCD = true;
        this._TurboMinCD = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 加速这个功能随机的最大时间
    /// </para>
    /// </summary>
    public int TurboMaxCD
    {
      get
      {
        return _TurboMaxCD;
      }
      set
      {
        __isset.TurboMaxCD = true;
        this._TurboMaxCD = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 印智能体的目标是否是玩家，如果不是，自动绕角，避开它的角度
    /// </para>
    /// </summary>
    public double TargetAngle
    {
      get
      {
        return _TargetAngle;
      }
      set
      {
        __isset.TargetAngle = true;
        this._TargetAngle = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 屏幕内加速的最小范围
    /// </para>
    /// </summary>
    public double TurboMinRange
    {
      get
      {
        return _TurboMinRange;
      }
      set
      {
        __isset.TurboMinRange = true;
        this._TurboMinRange = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 屏幕内加速的最大范围
    /// </para>
    /// </summary>
    public double TurboMaxRange
    {
      get
      {
        return _TurboMaxRange;
      }
      set
      {
        __isset.TurboMaxRange = true;
        this._TurboMaxRange = value;
      }
    }


    /// <summary>
    /// Public and mutable, so callers can clear a flag to drop a field from Write and ToString
    /// without changing the stored value.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      /// <summary>
      /// Flag names mirror the field names Write puts on the wire, including the mixed casing such
      /// as aIType next to SeePlayerRange.
      /// </summary>
      public bool aIType;
      public bool SeePlayerRange;
      public bool SeeStarRange;
      public bool BigSize;
      public bool BigHPProportion;
      public bool SmallHPProportion;
      public bool InertiaMoveCD;
      public bool TurboMinCD;
      public bool TurboMaxCD;
      public bool TargetAngle;
      public bool TurboMinRange;
      public bool TurboMaxRange;
    }

    /// <summary>
    /// Reading into an existing instance merges: fields present in the input overwrite, while
    /// absent ones keep their values and flags.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // This increment pairs with the decrement in finally; nested reads started from a table
      // class add one level each.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Fields are processed in arrival order until a Stop-typed header; the IDs are sparse
          // (10, 11, 20, 30 and so on up to 110), and any ID not listed goes to default.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 11 sits between 10 and 20, and 51 between 50 and 60; the IDs need only be
            // unique and match the writer, not be contiguous.
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                AIType = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              // Doubles are accepted only with the Double wire type; an I32-typed field 20 is
              // skipped, not converted, so SeePlayerRange keeps its previous value and flag.
              if (field.Type == Thrift.Protocol.TType.Double) {
                SeePlayerRange = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.Double) {
                SeeStarRange = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.Double) {
                BigSize = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // These proportions are stored as ints, so a fractional value cannot be carried,
                // and the wire type must be I32.
                BigHPProportion = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 51:
              if (field.Type == Thrift.Protocol.TType.I32) {
                SmallHPProportion = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              // InertiaMoveCD and the two Turbo CD fields are 32-bit ints read with the I32 type;
              // their values pass through unchanged.
              if (field.Type == Thrift.Protocol.TType.I32) {
                InertiaMoveCD = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 70:
              if (field.Type == Thrift.Protocol.TType.I32) {
                TurboMinCD = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 80:
              if (field.Type == Thrift.Protocol.TType.I32) {
                TurboMaxCD = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 90:
              // TargetAngle is read as a raw double; no unit conversion or range clamp happens
              // here.
              if (field.Type == Thrift.Protocol.TType.Double) {
                TargetAngle = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 100:
              if (field.Type == Thrift.Protocol.TType.Double) {
                TurboMinRange = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 110:
              if (field.Type == Thrift.Protocol.TType.Double) {
                TurboMaxRange = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Skip consumes the whole value for its type, nested structures included, keeping
              // the reader aligned on the next field header.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called for matched, mismatched and unknown fields alike, so each header read above is
          // closed once.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Restores the depth counter even if a field read throws, so a failed parse does not leave
        // the protocol one level deeper.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the fields in ascending ID order, each guarded by its flag, between WriteStructBegin
    /// and the closing stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; the field IDs and types set below are what
        // Read matches against.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerAIConfig");
        oprot.WriteStructBegin(struc);
        // A single TField is reused for every field; its Name, Type and ID are overwritten before
        // each WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Numeric fields need no null test, so the flag alone decides: Id = 0 with its flag set is
        // written, while a value left in place after clearing __isset.id is not.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.aIType) {
          field.Name = "aIType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(AIType);
          oprot.WriteFieldEnd();
        }
        // Double fields are written with WriteDouble and the Double type, so Read's type checks
        // for IDs 20, 30, 40, 90, 100 and 110 accept them.
        if (__isset.SeePlayerRange) {
          field.Name = "SeePlayerRange";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(SeePlayerRange);
          oprot.WriteFieldEnd();
        }
        if (__isset.SeeStarRange) {
          field.Name = "SeeStarRange";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(SeeStarRange);
          oprot.WriteFieldEnd();
        }
        if (__isset.BigSize) {
          field.Name = "BigSize";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(BigSize);
          oprot.WriteFieldEnd();
        }
        if (__isset.BigHPProportion) {
          field.Name = "BigHPProportion";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(BigHPProportion);
          oprot.WriteFieldEnd();
        }
        if (__isset.SmallHPProportion) {
          field.Name = "SmallHPProportion";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 51;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(SmallHPProportion);
          oprot.WriteFieldEnd();
        }
        if (__isset.InertiaMoveCD) {
          field.Name = "InertiaMoveCD";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(InertiaMoveCD);
          oprot.WriteFieldEnd();
        }
        if (__isset.TurboMinCD) {
          field.Name = "TurboMinCD";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 70;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(TurboMinCD);
          oprot.WriteFieldEnd();
        }
        if (__isset.TurboMaxCD) {
          field.Name = "TurboMaxCD";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 80;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(TurboMaxCD);
          oprot.WriteFieldEnd();
        }
        // TargetAngle, like the other values, has no sentinel meaning unset; only its flag marks
        // absence.
        if (__isset.TargetAngle) {
          field.Name = "TargetAngle";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 90;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(TargetAngle);
          oprot.WriteFieldEnd();
        }
        if (__isset.TurboMinRange) {
          field.Name = "TurboMinRange";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 100;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(TurboMinRange);
          oprot.WriteFieldEnd();
        }
        if (__isset.TurboMaxRange) {
          field.Name = "TurboMaxRange";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 110;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(TurboMaxRange);
          oprot.WriteFieldEnd();
        }
        // Emitted even when no flag is set, giving an empty struct that reads back as an instance
        // with all flags false.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Mirrors the increment at the top of Write, so the counter stays balanced on both success
        // and exception.
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerAIConfig(");
      // __first puts ", " only between printed fields; with Id = 3 and BigSize = 1.5 set, the
      // result is PlayerAIConfig(Id: 3, BigSize: 1.5), with the double formatted by the current
      // culture.
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.aIType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AIType: ");
        __sb.Append(AIType);
      }
      // Doubles and ints are appended with StringBuilder's typed overloads, with no padding or
      // precision limit.
      if (__isset.SeePlayerRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SeePlayerRange: ");
        __sb.Append(SeePlayerRange);
      }
      if (__isset.SeeStarRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SeeStarRange: ");
        __sb.Append(SeeStarRange);
      }
      if (__isset.BigSize) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BigSize: ");
        __sb.Append(BigSize);
      }
      if (__isset.BigHPProportion) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BigHPProportion: ");
        __sb.Append(BigHPProportion);
      }
      if (__isset.SmallHPProportion) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SmallHPProportion: ");
        __sb.Append(SmallHPProportion);
      }
      if (__isset.InertiaMoveCD) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InertiaMoveCD: ");
        __sb.Append(InertiaMoveCD);
      }
      if (__isset.TurboMinCD) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TurboMinCD: ");
        __sb.Append(TurboMinCD);
      }
      if (__isset.TurboMaxCD) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TurboMaxCD: ");
        __sb.Append(TurboMaxCD);
      }
      if (__isset.TargetAngle) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TargetAngle: ");
        __sb.Append(TargetAngle);
      }
      if (__isset.TurboMinRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TurboMinRange: ");
        __sb.Append(TurboMinRange);
      }
      if (__isset.TurboMaxRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TurboMaxRange: ");
        __sb.Append(TurboMaxRange);
      }
      // With no flag set the output is just PlayerAIConfig().
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
