/*
 * Carries one tutorial-guide record (an id, three text fields and two integer lists) and converts
 * it to and from Thrift. Each property setter records presence in the __isset struct, and Read
 * assigns through those setters as it matches field IDs 10 to 60. Write and ToString emit only
 * fields whose flag is set and, for reference types, whose value is non-null. Fields missing from
 * the input, or arriving with an unexpected wire type, are skipped and leave the property and its
 * flag as they were.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 新手引导表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class NewBieConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Plain backing fields; Id defaults to 0 and the others to null until a setter or Read fills
    /// them.
    /// </summary>
    private int _id;
    private string _target;
    private string _condition;
    private string _content;
    private global::System.Collections.Generic.List<int> _params;
    private global::System.Collections.Generic.List<int> _nextId;

    /// <summary>
    /// 
    /// <para>
    /// 新手引导的ID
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
        // Presence is tracked apart from the value because an int cannot be null; Write relies on
        // this flag alone to decide whether to emit field 10, so an Id of 0 is still written once
        // set.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 指引目标控件的Token
    /// </para>
    /// </summary>
    public string Target
    {
      get
      {
        return _target;
      }
      set
      {
        __isset.target = true;
        this._target = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 用于描述显示该新手指引提示条件的正则表达式
    /// </para>
    /// </summary>
    public string Condition
    {
      get
      {
        return _condition;
      }
      set
      {
        __isset.condition = true;
        this._condition = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 提示文本，可以包含参数
    /// </para>
    /// </summary>
    public string Content
    {
      get
      {
        return _content;
      }
      set
      {
        __isset.content = true;
        this._content = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 相关参数
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<int> Params
    {
      get
      {
        return _params;
      }
      set
      {
        // The flag is spelled @params because params is a C# keyword; the verbatim prefix keeps
        // the field name params.
        __isset.@params = true;
        this._params = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 强制开始的引导步骤（可以是多个）
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<int> NextId
    {
      get
      {
        return _nextId;
      }
      set
      {
        __isset.nextId = true;
        this._nextId = value;
      }
    }


    /// <summary>
    /// Per-field presence flags; all start false for a new instance, so writing one before any
    /// assignment produces an empty struct with only the stop marker.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool target;
      public bool condition;
      public bool content;
      public bool @params;
      public bool nextId;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Increments the protocol's nesting counter before parsing, and the finally block undoes it,
      // keeping the count balanced on both success and exceptions.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // The loop reads fields in whatever order they arrive until it meets the Stop type, so
          // the input order need not match the ID order.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 10:
              // Each case checks the wire type as well as the ID; a field 10 sent as, say, a
              // string is skipped rather than misread, leaving Id and its flag untouched.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.String) {
                Target = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.String) {
                Condition = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.String) {
                Content = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The list is rebuilt from scratch each time field 50 arrives, keeping element
                  // order and duplicates; an empty list on the wire still yields a non-null empty
                  // Params with its flag set.
                  Params = new global::System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                  for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                  {
                    int _elem10;
                    _elem10 = iprot.ReadI32();
                    Params.Add(_elem10);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  NextId = new global::System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list11 = iprot.ReadListBegin();
                  for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                  {
                    int _elem13;
                    _elem13 = iprot.ReadI32();
                    NextId.Add(_elem13);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs are consumed with Skip according to their declared type, so the
            // stream stays aligned for the next field header.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NewBieConfig");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Id needs only its flag; the string and list fields below also require a non-null value,
        // so a property set to null is left out of the output.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (Target != null && __isset.target) {
          field.Name = "target";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Target);
          oprot.WriteFieldEnd();
        }
        if (Condition != null && __isset.condition) {
          field.Name = "condition";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Condition);
          oprot.WriteFieldEnd();
        }
        if (Content != null && __isset.content) {
          field.Name = "content";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Content);
          oprot.WriteFieldEnd();
        }
        if (Params != null && __isset.@params) {
          field.Name = "params";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          {
            // The header gives element type i32 and the current count, followed by each element in
            // list order; for Params = [3, 5] that is a count of 2, then 3 and 5.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, Params.Count));
            foreach (int _iter14 in Params)
            {
              oprot.WriteI32(_iter14);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (NextId != null && __isset.nextId) {
          field.Name = "nextId";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, NextId.Count));
            foreach (int _iter15 in NextId)
            {
              oprot.WriteI32(_iter15);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the field sequence; Read's loop exits when it sees it.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("NewBieConfig(");
      // __first places the separator only between printed fields; with just Id = 7 and Target =
      // "a" set, the result is NewBieConfig(Id: 7, Target: a).
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Target != null && __isset.target) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Target: ");
        __sb.Append(Target);
      }
      if (Condition != null && __isset.condition) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Condition: ");
        __sb.Append(Condition);
      }
      if (Content != null && __isset.content) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Content: ");
        __sb.Append(Content);
      }
      if (Params != null && __isset.@params) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Params: ");
          __sb.Append(Params);
      }
      if (NextId != null && __isset.nextId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NextId: ");
          __sb.Append(NextId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
