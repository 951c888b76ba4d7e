/*
 * Carries one sign-in reward row of three ints, Id, ItemId and ItemCount, and reads and writes it
 * as a Thrift struct with field IDs 10, 20 and 30. Each property setter raises its own Isset flag.
 * Read assigns through the setters, so only fields found with the expected type get marked, and
 * Write and ToString emit just the marked fields. DailySignInConfigTable creates these objects and
 * calls Read on them while reading its map, and it calls Write on them for each map entry.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 每日签到表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class DailySignInConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Unset ints read as 0, so only the Isset flags tell an explicit 0 apart from a field that
    /// never arrived.
    /// </summary>
    private int _id;
    private int _itemId;
    private int _itemCount;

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
    /// 奖励物品ID
    /// </para>
    /// </summary>
    public int ItemId
    {
      get
      {
        return _itemId;
      }
      set
      {
        __isset.itemId = true;
        this._itemId = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 奖励物品数量
    /// </para>
    /// </summary>
    public int ItemCount
    {
      get
      {
        return _itemCount;
      }
      set
      {
        __isset.itemCount = true;
        this._itemCount = value;
      }
    }


    /// <summary>
    /// One flag per field, all false on a new instance; only the property setters raise them, and
    /// nothing here clears them.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool itemId;
      public bool itemCount;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Nesting counter on the protocol; the finally block restores it even when reading fails.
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
          // Fields may arrive in any order because dispatch is by ID, not by position.
          switch (field.ID)
          {
            case 10:
              // A matching ID with the wrong type is skipped and the flag stays false. For
              // example, an Id sent as a string leaves Id at 0 and unmarked, so a later Write
              // omits it.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ItemId = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ItemCount = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs other than 10, 20 and 30 are skipped, so newer data with extra fields still
            // reads.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DailySignInConfig");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // For ints only the flag is checked, so an explicitly set 0 is written while an unset
        // field is left out.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.itemId) {
          field.Name = "itemId";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ItemId);
          oprot.WriteFieldEnd();
        }
        if (__isset.itemCount) {
          field.Name = "itemCount";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ItemCount);
          oprot.WriteFieldEnd();
        }
        // The stop marker is written in all cases so the reader's field loop ends.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("DailySignInConfig(");
      bool __first = true;
      // With Id = 3 and ItemCount = 10 set and ItemId unset, this block writes "Id: 3" and clears
      // __first. ItemId is skipped, and the last block adds ", " first, giving
      // "DailySignInConfig(Id: 3, ItemCount: 10)".
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.itemId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ItemId: ");
        __sb.Append(ItemId);
      }
      if (__isset.itemCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ItemCount: ");
        __sb.Append(ItemCount);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
