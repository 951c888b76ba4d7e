/*
 * Wraps a dictionary of PlayerAIConfig records keyed by integer and serializes it with Thrift as a
 * single map field, ID 10, of i32 keys and struct values. Read builds the dictionary and, for each
 * entry, reads the key and has a new PlayerAIConfig consume its own fields from the same protocol.
 * Write walks the keys and has each record write itself. The Table setter raises __isset.table,
 * and Write and ToString need both that flag and a non-null Table.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// PlayerAI表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class PlayerAIConfigTable : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Remains null until Table is assigned, either by a caller or by Read on meeting field 10 with
    /// the Map type.
    /// </summary>
    private global::System.Collections.Generic.Dictionary<int, global::Config.PlayerAIConfig> _table;

    /// <summary>
    /// 
    /// <para>
    /// 以ID为Key的数据表
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.Dictionary<int, global::Config.PlayerAIConfig> Table
    {
      get
      {
        return _table;
      }
      set
      {
        __isset.table = true;
        this._table = value;
      }
    }


    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool table;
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
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 10:
              // A field 10 of another wire type is skipped, leaving any existing Table and its
              // flag unchanged.
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  Table = new global::System.Collections.Generic.Dictionary<int, global::Config.PlayerAIConfig>();
                  Thrift.Protocol.TMap _map21 = iprot.ReadMapBegin();
                  for( int _i22 = 0; _i22 < _map21.Count; ++_i22)
                  {
                    int _key23;
                    global::Config.PlayerAIConfig _val24;
                    _key23 = iprot.ReadI32();
                    _val24 = new global::Config.PlayerAIConfig();
                    _val24.Read(iprot);
                    // Duplicate keys in the stream overwrite earlier entries, so for keys 1, 2, 1
                    // the table ends with two entries, and key 1 holds the last record.
                    Table[_key23] = _val24;
                  }
                  iprot.ReadMapEnd();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerAIConfigTable");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Table != null && __isset.table) {
          field.Name = "table";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          {
            // The count written here is Table.Count, which must equal the number of entries the
            // loop writes; the map header also fixes the key and value types that Read expects.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Table.Count));
            foreach (int _iter25 in Table.Keys)
            {
              oprot.WriteI32(_iter25);
              Table[_iter25].Write(oprot);
            }
            oprot.WriteMapEnd();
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

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerAIConfigTable(");
      bool __first = true;
      if (Table != null && __isset.table) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Table: ");
          __sb.Append(Table);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
