/*
 * Wraps a dictionary of AwardConfig records keyed by 32-bit integers and moves it through the
 * Thrift protocol as a single map field with ID 10. Read takes each key and delegates the value to
 * AwardConfig.Read, and Write mirrors this with AwardConfig.Write. Assigning Table raises
 * __isset.table, which Write and ToString check.
 */
namespace Config
{

  [System.Serializable]

  public class AwardConfigTable : Thrift.Protocol.TBase
  {
    private System.Collections.Generic.Dictionary<int, AwardConfig> _table;

    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool table;
    }

    public System.Collections.Generic.Dictionary<int, AwardConfig> Table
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

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 10:
              if (field.Type == Thrift.Protocol.TType.Map) {
                // A fresh dictionary replaces any earlier Table, so entries are never merged
                // across reads. A map with zero entries still leaves an empty, flagged dictionary.
                Table = new System.Collections.Generic.Dictionary<int, AwardConfig>();
                Thrift.Protocol.TMap _map8 = iprot.ReadMapBegin();
                for( int _i9 = 0; _i9 < _map8.Count; ++_i9)
                {
                  int _key10;
                  AwardConfig _val11;
                  // Each key is read before its value. The key is independent of the value's Id,
                  // and nothing here checks that the two match.
                  _key10 = iprot.ReadI32();
                  _val11 = new AwardConfig();
                  _val11.Read(iprot);
                  // Indexer assignment means a repeated key keeps the last value read instead of
                  // throwing.
                  Table[_key10] = _val11;
                }
                iprot.ReadMapEnd();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AwardConfigTable");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // The field is not written when Table is null or was never assigned, so Read on the
        // receiving side leaves its own Table untouched.
        if (Table != null && __isset.table) {
          field.Name = "table";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          {
            // The header records the key type, the value type and Table.Count, which Read uses as
            // its loop bound. Entries follow in the dictionary's enumeration order.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Table.Count));
            foreach (int _iter12 in Table.Keys)
            {
              oprot.WriteI32(_iter12);
              Table[_iter12].Write(oprot);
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

    public override string ToString()
    {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AwardConfigTable(");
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
