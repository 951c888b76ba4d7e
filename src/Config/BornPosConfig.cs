/*
 * Carries one record of three ints, Id, X and Y, and converts it to and from a Thrift protocol
 * stream using field IDs 10, 20 and 30. Each property setter raises its own __isset flag, and Read
 * assigns through those setters, so a decoded record remembers which fields the stream contained.
 * Write and ToString check the same flags, so an unset field is left out rather than emitted as 0.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 出生点表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class BornPosConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields; writing them directly leaves the matching __isset flag unchanged, so Write
    /// would still omit the value.
    /// </summary>
    private int _id;
    private int _x;
    private int _y;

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
        // Setting the property, even to 0, is what makes Write emit field 10.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// X坐标（百分之一）
    /// </para>
    /// </summary>
    public int X
    {
      get
      {
        return _x;
      }
      set
      {
        __isset.x = true;
        this._x = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// Y坐标（百分之一）
    /// </para>
    /// </summary>
    public int Y
    {
      get
      {
        return _y;
      }
      set
      {
        __isset.y = true;
        this._y = value;
      }
    }


    /// <summary>
    /// One flag per field; a field left at its default is omitted unless its flag is raised.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool x;
      public bool y;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Balanced by the decrement in finally, so the protocol's depth count recovers even if a
      // read throws.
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
          // Fields may arrive in any order; each ID is decoded only when its wire type is I32, and
          // a mismatch or unknown ID is skipped so the rest of the record still decodes.
          switch (field.ID)
          {
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Assigning through Id rather than _id raises the flag, so a value read from the
                // stream is written back out later.
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.I32) {
                X = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Y = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BornPosConfig");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Fields are written only when flagged: a record read from a stream holding just id and y
        // writes back only those two.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.x) {
          field.Name = "x";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(X);
          oprot.WriteFieldEnd();
        }
        if (__isset.y) {
          field.Name = "y";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Y);
          oprot.WriteFieldEnd();
        }
        // Terminates the record; Read's loop stops at this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BornPosConfig(");
      // Controls the separator: with Id=5 and X=120 set and Y unset, the result is
      // BornPosConfig(Id: 5, X: 120).
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.x) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("X: ");
        __sb.Append(X);
      }
      if (__isset.y) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Y: ");
        __sb.Append(Y);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
