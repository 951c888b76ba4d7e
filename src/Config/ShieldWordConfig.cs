/*
 * Holds one row of a blocked-word table, an ID plus a word string, and moves it to and from a
 * Thrift stream as fields 10 (I32) and 20 (String). Setters mark each field present in __isset.
 * Read fills fields through the setters and skips anything unknown or wrongly typed. Write and
 * ToString emit only marked fields, and for the word they also require a non-null value.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 屏蔽字表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class ShieldWordConfig : Thrift.Protocol.TBase
  {
    private int _id;
    private string _word;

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
        // Every assignment sets the flag, so an explicit 0 is still written as field 10.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 屏蔽字
    /// </para>
    /// </summary>
    public string Word
    {
      get
      {
        return _word;
      }
      set
      {
        // Setting Word to null marks it present, yet Write and ToString leave it out because they
        // also test for null.
        __isset.word = true;
        this._word = value;
      }
    }


    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool word;
    }

    /// <summary>
    /// A missing or skipped field leaves its property and flag as they were before the call. A
    /// field 20 that arrives with a non-String type is skipped rather than read.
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Word = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ShieldWordConfig");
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
        // Both tests must pass. Example: with Id = 7 set and Word never assigned, only field 10 =
        // 7 and the Stop marker are written.
        if (Word != null && __isset.word) {
          field.Name = "word";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Word);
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
      // With only Id = 7 set, the result is "ShieldWordConfig(Id: 7)"; __first keeps the comma off
      // the first item.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ShieldWordConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Word != null && __isset.word) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Word: ");
        __sb.Append(Word);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
