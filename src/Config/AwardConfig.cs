/*
 * Holds one award record of six 32-bit integers and converts it to and from the Thrift wire
 * format. Each property setter raises a matching flag in __isset, and Write and ToString check
 * those flags so only assigned values are emitted or printed. Read fills the record through the
 * same setters, so any field in the input with the expected type is marked as set. Fields absent
 * from the input keep their previous value and flag.
 */
namespace Config
{

  [System.Serializable]
  public class AwardConfig : Thrift.Protocol.TBase
  {
    private int _id;
    private int _conditionType;
    private int _conditionValue;
    private int _awardType;
    private int _awardId;
    private int _count;

    /// <summary>
    /// Presence flags, one per field. A value only counts as set once its setter has run, even when
    /// it is assigned 0, so a record built with new AwardConfig() writes no fields at all.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool id;
      public bool conditionType;
      public bool conditionValue;
      public bool awardType;
      public bool awardId;
      public bool count;
    }

    public int Id
    {
      get
      {
        return _id;
      }
      set
      {
        // The flag is raised before the value is stored so that Write and ToString include the
        // field; every other setter follows the same pattern.
        __isset.id = true;
        this._id = value;
      }
    }

    public int ConditionType
    {
      get
      {
        return _conditionType;
      }
      set
      {
        __isset.conditionType = true;
        this._conditionType = value;
      }
    }

    public int ConditionValue
    {
      get
      {
        return _conditionValue;
      }
      set
      {
        __isset.conditionValue = true;
        this._conditionValue = value;
      }
    }

    public int AwardType
    {
      get
      {
        return _awardType;
      }
      set
      {
        __isset.awardType = true;
        this._awardType = value;
      }
    }

    public int AwardId
    {
      get
      {
        return _awardId;
      }
      set
      {
        __isset.awardId = true;
        this._awardId = value;
      }
    }

    public int Count
    {
      get
      {
        return _count;
      }
      set
      {
        __isset.count = true;
        this._count = value;
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker, dispatching on field IDs 10 through 60. A field whose ID
    /// is unknown, or whose type is not I32, is skipped rather than failing, so input carrying
    /// extra or differently typed fields still loads.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      // The depth counter is raised before reading and lowered in finally, so it is restored even
      // when a read throws. Nested structs, such as the entries of AwardConfigTable, count toward
      // the protocol's depth limit.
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
            // Field IDs step by 10, and Write must emit the same IDs; for example, Count travels
            // as ID 60.
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ConditionType = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ConditionValue = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.I32) {
                AwardType = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.I32) {
                AwardId = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Count = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd runs after every field, including skipped ones, so the protocol stays
          // positioned for the next field header.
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
    /// Emits only fields whose __isset flag is true, in ID order from 10 to 60. One TField object
    /// is reused, and its name, type and ID are overwritten before each WriteFieldBegin.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AwardConfig");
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
        if (__isset.conditionType) {
          field.Name = "conditionType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ConditionType);
          oprot.WriteFieldEnd();
        }
        if (__isset.conditionValue) {
          field.Name = "conditionValue";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ConditionValue);
          oprot.WriteFieldEnd();
        }
        if (__isset.awardType) {
          field.Name = "awardType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(AwardType);
          oprot.WriteFieldEnd();
        }
        if (__isset.awardId) {
          field.Name = "awardId";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(AwardId);
          oprot.WriteFieldEnd();
        }
        if (__isset.count) {
          field.Name = "count";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Count);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the struct; the loop in Read depends on it to terminate.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists only the set fields, separated by commas, and __first suppresses the separator before
    /// the first one. A record with Id 5 and Count 2 set prints AwardConfig(Id: 5, Count: 2), and a
    /// record with nothing set prints AwardConfig().
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("AwardConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.conditionType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ConditionType: ");
        __sb.Append(ConditionType);
      }
      if (__isset.conditionValue) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ConditionValue: ");
        __sb.Append(ConditionValue);
      }
      if (__isset.awardType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AwardType: ");
        __sb.Append(AwardType);
      }
      if (__isset.awardId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AwardId: ");
        __sb.Append(AwardId);
      }
      if (__isset.count) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Count: ");
        __sb.Append(Count);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
