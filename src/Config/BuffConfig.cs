/*
 * Holds one buff row (an integer id, an integer buff type and a list of excluded buff types) and
 * moves it to and from a Thrift protocol. Each property setter raises its flag in __isset, and
 * Write and ToString include only flagged fields, so a value left at its default differs from one
 * set to that same value. Read walks fields until the Stop marker, matching each by field ID and
 * wire type and skipping anything else. It assigns through the setters, so the flags follow what
 * was read.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// Buff表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class BuffConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing values are changed only through the properties below, which also raise the matching
    /// __isset flag.
    /// </summary>
    private int _id;
    private int _buffType;
    private global::System.Collections.Generic.List<int> _excludeBuffType;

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
    /// Buff类型（BuffType的值）
    /// </para>
    /// </summary>
    public int BuffType
    {
      get
      {
        return _buffType;
      }
      set
      {
        __isset.buffType = true;
        this._buffType = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 互斥的Buff类型
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<int> ExcludeBuffType
    {
      get
      {
        return _excludeBuffType;
      }
      set
      {
        __isset.excludeBuffType = true;
        this._excludeBuffType = value;
      }
    }


    /// <summary>
    /// Flags start false, and setting one by hand adds or drops the field in Write and ToString
    /// without touching its value. Read never clears flags, so a reused instance keeps flags from
    /// earlier reads or assignments.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool buffType;
      public bool excludeBuffType;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The finally block undoes this increment even if reading throws, which keeps the protocol's
      // depth count balanced.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // A field with a known ID but a different wire type, such as ID 20 arriving as a string,
          // is skipped. BuffType then keeps its prior value and flag.
          switch (field.ID)
          {
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.I32) {
                BuffType = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any earlier one, so a repeated field 30 keeps only the
                  // last list read.
                  ExcludeBuffType = new global::System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    int _elem2;
                    _elem2 = iprot.ReadI32();
                    ExcludeBuffType.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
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
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BuffConfig");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Id is written only when flagged: a fresh instance writes no fields, while one with Id
        // set to 0 writes field 10 holding 0.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.buffType) {
          field.Name = "buffType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(BuffType);
          oprot.WriteFieldEnd();
        }
        // Assigning null through the setter raises the flag, but the null check still leaves the
        // field out.
        if (ExcludeBuffType != null && __isset.excludeBuffType) {
          field.Name = "excludeBuffType";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, ExcludeBuffType.Count));
            foreach (int _iter3 in ExcludeBuffType)
            {
              oprot.WriteI32(_iter3);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // This marker is what ends the field loop in Read on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BuffConfig(");
      bool __first = true;
      // __first keeps the separator off the first shown field. With Id 5 and BuffType 3 set, the
      // result is "BuffConfig(Id: 5, BuffType: 3)"; with nothing set, it is "BuffConfig()".
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.buffType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BuffType: ");
        __sb.Append(BuffType);
      }
      if (ExcludeBuffType != null && __isset.excludeBuffType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ExcludeBuffType: ");
          __sb.Append(ExcludeBuffType);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
