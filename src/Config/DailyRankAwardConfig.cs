/*
 * Holds one daily rank award row made of four integers (an id, a rank, an award type and an award
 * id) and moves it to and from a Thrift protocol as fields 10, 20, 30 and 40. Each setter raises
 * its own __isset flag, and Write and ToString include a field only when its flag is set, since an
 * int has no null to mark absence. Read assigns through the setters while walking fields to the
 * Stop marker, skipping unknown IDs and mismatched wire types.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 每日排名奖励表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class DailyRankAwardConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing values start at 0 and stay 0 until assigned; only the flags tell an unset 0 from a
    /// set one.
    /// </summary>
    private int _id;
    private int _rank;
    private int _awardType;
    private int _awardId;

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
    /// 名次
    /// </para>
    /// </summary>
    public int Rank
    {
      get
      {
        return _rank;
      }
      set
      {
        __isset.rank = true;
        this._rank = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 奖励类型（2为皮肤）
    /// </para>
    /// </summary>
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

    /// <summary>
    /// 
    /// <para>
    /// 奖励ID
    /// </para>
    /// </summary>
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


    /// <summary>
    /// Public, so callers can clear a flag to leave a field out of Write and ToString; Read only
    /// ever sets flags.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool rank;
      public bool awardType;
      public bool awardId;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Balanced by the decrement in finally, whether or not reading throws.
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
          // Fields are matched by ID number, so their order on the wire does not matter. A later
          // duplicate overwrites the value read before it.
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
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              // A field 30 that is not I32 is skipped, leaving AwardType and its flag as they
              // were.
              if (field.Type == Thrift.Protocol.TType.I32) {
                AwardType = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.I32) {
                AwardId = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DailyRankAwardConfig");
        oprot.WriteStructBegin(struc);
        // The same TField is reused for each field, which works because every block sets Name,
        // Type and ID anew.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.rank) {
          field.Name = "rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        // With AwardType set to 2 and nothing else set, the output holds field 30 with 2, followed
        // by the Stop marker.
        if (__isset.awardType) {
          field.Name = "awardType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(AwardType);
          oprot.WriteFieldEnd();
        }
        if (__isset.awardId) {
          field.Name = "awardId";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(AwardId);
          oprot.WriteFieldEnd();
        }
        // Read's loop stops on this marker, so it must follow the last field and precede
        // WriteStructEnd.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("DailyRankAwardConfig(");
      // With Rank 3 and AwardId 101 set, the separator logic gives "DailyRankAwardConfig(Rank: 3,
      // AwardId: 101)".
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (__isset.rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank: ");
        __sb.Append(Rank);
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
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
