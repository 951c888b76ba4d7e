/*
 * Holds BornPosConfig records in a dictionary keyed by int and moves them through a Thrift
 * protocol as one map field with ID 10. Read builds the dictionary by decoding an int key and then
 * calling BornPosConfig.Read for each value. Write walks the keys emitting the same pairs, so its
 * output can be fed back to Read. Output depends on both the __isset flag raised by the Table
 * setter and Table being non-null.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 出生点表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class BornPosConfigTable : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Null until assigned; the dictionary key is stored apart from each record's own Id, and
    /// neither Read nor Write compares the two.
    /// </summary>
    private global::System.Collections.Generic.Dictionary<int, global::Config.BornPosConfig> _table;

    /// <summary>
    /// 
    /// <para>
    /// 以ID为Key的数据表
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.Dictionary<int, global::Config.BornPosConfig> Table
    {
      get
      {
        return _table;
      }
      set
      {
        // Raised on every assignment, including null, which Write and ToString then still skip.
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
      // Kept balanced by the finally block, since each nested record read raises the depth again.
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
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // Replaces any earlier dictionary, so a reused object ends up with only the
                  // entries from this stream.
                  Table = new global::System.Collections.Generic.Dictionary<int, global::Config.BornPosConfig>();
                  Thrift.Protocol.TMap _map0 = iprot.ReadMapBegin();
                  // The loop count comes from the map header, so a header of 0 yields an empty but
                  // present table.
                  for( int _i1 = 0; _i1 < _map0.Count; ++_i1)
                  {
                    int _key2;
                    global::Config.BornPosConfig _val3;
                    _key2 = iprot.ReadI32();
                    _val3 = new global::Config.BornPosConfig();
                    _val3.Read(iprot);
                    // A repeated key overwrites the earlier record instead of throwing, as Add
                    // would.
                    Table[_key2] = _val3;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Fields other than ID 10 are skipped whole, whatever their type.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BornPosConfigTable");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An empty table still writes a map header with count 0, while a null table writes nothing
        // for field 10.
        if (Table != null && __isset.table) {
          field.Name = "table";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Table.Count));
            foreach (int _iter4 in Table.Keys)
            {
              oprot.WriteI32(_iter4);
              // Each value struct follows its key directly, matching the key-then-record order
              // Read consumes.
              Table[_iter4].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Always written, so a table with nothing set still forms a complete, readable struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BornPosConfigTable(");
      bool __first = true;
      if (Table != null && __isset.table) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Table: ");
          // Prints the dictionary's own ToString, which names the collection type rather than
          // listing its records.
          __sb.Append(Table);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
