/*
 * Holds one row of a system table, an ID plus a list of integers, and moves it to and from a
 * Thrift stream as fields 10 (I32) and 20 (list of I32). Property setters mark each field present.
 * Read fills fields through those setters and skips unknown or wrongly typed ones. Write and
 * ToString include the ID when marked, and the list only when it is both marked and non-null.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 系统表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class SystemConfig : Thrift.Protocol.TBase
  {
    private int _id;
    private global::System.Collections.Generic.List<int> _data;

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
    /// 数据（毫秒或百分之一，按ID约定）
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<int> Data
    {
      get
      {
        return _data;
      }
      set
      {
        // The caller's list is stored by reference, so later edits to that list change what Write
        // emits.
        __isset.data = true;
        this._data = value;
      }
    }


    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool data;
    }

    /// <summary>
    /// Fields may arrive in any order; reading stops at the Stop marker. An absent or skipped field
    /// keeps its previous value and flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Each field 20 builds a new list, so a repeated field replaces rather than
                  // extends Data. Example: a header with count 2 followed by 1500 and 30 yields
                  // Data [1500, 30].
                  Data = new global::System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    int _elem2;
                    _elem2 = iprot.ReadI32();
                    Data.Add(_elem2);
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

    /// <summary>
    /// Example: with Id = 4 and Data [1500, 30] set, the stream holds field 10 = 4, then field 20
    /// as a list of two I32 values, then the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemConfig");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          {
            // The element type and count go in the header, so Read knows how many values to
            // consume; an empty list is written with count 0.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, Data.Count));
            foreach (int _iter3 in Data)
            {
              oprot.WriteI32(_iter3);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Applies the same presence tests as Write. With only Id = 4 set, the result is
    /// "SystemConfig(Id: 4)", and with nothing set it is "SystemConfig()".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("SystemConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
          __sb.Append(Data);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
