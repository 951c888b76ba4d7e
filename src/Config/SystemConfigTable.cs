using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace Config
{
    /**
     * 
     * SystemConfigTable
     * 
     */
    #if !SILVERLIGHT && !NETFX_CORE
    [Serializable]
    #endif
    public class SystemConfigTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        private Dictionary<int, SystemConfig> _table;

        public Isset __isset;
        #if !SILVERLIGHT && !NETFX_CORE
        [Serializable]
        #endif
        public struct Isset {
            public bool table;
        }

        public SystemConfigTable() {
        }

        public Dictionary<int, SystemConfig> Table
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
                TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 10:
                            if (field.Type == TType.Map) {
                                {
                                    Table = new Dictionary<int, SystemConfig>();
                                    TMap _map77 = iprot.ReadMapBegin();
                                    for( int _i78 = 0; _i78 < _map77.Count; ++_i78)
                                    {
                                        int _key79;
                                        SystemConfig _val80;
                                        _key79 = iprot.ReadI32();
                                        _val80 = new SystemConfig();
                                        _val80.Read(iprot);
                                        Table[_key79] = _val80;
                                    }
                                    iprot.ReadMapEnd();
                                }
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default: 
                            TProtocolUtil.Skip(iprot, field.Type);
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
                TStruct struc = new TStruct("SystemConfigTable");
                oprot.WriteStructBegin(struc);
                TField field = new TField();
                if (Table != null && __isset.table) {
                    field.Name = "table";
                    field.Type = TType.Map;
                    field.ID = 10;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Table.Count));
                        foreach (int _iter81 in Table.Keys)
                        {
                            oprot.WriteI32(_iter81);
                            Table[_iter81].Write(oprot);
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
            StringBuilder __sb = new StringBuilder("SystemConfigTable(");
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
