/*
 * Holds one row of a player tier table and moves it to and from a Thrift protocol stream. The row
 * carries an ID, a name, score bounds, ascending star scores and a small icon. Each property
 * setter marks its field present in the public __isset flags. Read fills fields through those
 * setters. Write and ToString emit only flagged fields, and for the strings and the list they also
 * require a non-null value. Fields travel under numeric IDs 10 through 60 in steps of 10, so both
 * ends of the stream must agree on the IDs, not on the property order.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 玩家段位表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class PlayerParagraphConfig : Thrift.Protocol.TBase
  {
    private int _id;
    private string _paragraph;
    private int _curMin;
    private int _curMax;
    private global::System.Collections.Generic.List<int> _data;
    private string _icon_mini;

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
        // The flag is set on every assignment, 0 included, so a row whose Id was set to 0 still
        // writes id 0.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 段位名称（MAX为最高段位）
    /// </para>
    /// </summary>
    public string Paragraph
    {
      get
      {
        return _paragraph;
      }
      set
      {
        // Assigning null also sets this flag; Write and ToString still skip the field because they
        // test for null as well.
        __isset.paragraph = true;
        this._paragraph = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 段位最低分
    /// </para>
    /// </summary>
    public int CurMin
    {
      get
      {
        return _curMin;
      }
      set
      {
        __isset.curMin = true;
        this._curMin = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 段位最高分
    /// </para>
    /// </summary>
    public int CurMax
    {
      get
      {
        return _curMax;
      }
      set
      {
        __isset.curMax = true;
        this._curMax = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 星级分数（升序）
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<int> Data
    {
      get
      {
        return _data;
      }
      set
      {
        // The setter stores the caller's list reference, so later changes to that list appear in
        // this row and in what Write emits.
        __isset.data = true;
        this._data = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 段位小图标
    /// </para>
    /// </summary>
    public string Icon_mini
    {
      get
      {
        return _icon_mini;
      }
      set
      {
        __isset.icon_mini = true;
        this._icon_mini = value;
      }
    }


    /// <summary>
    /// A fresh object has every flag false and writes nothing but the Stop marker. The field is
    /// public, so a caller can clear a flag to drop a field from Write and ToString without
    /// touching its value.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool paragraph;
      public bool curMin;
      public bool curMax;
      public bool data;
      public bool icon_mini;
    }

    /// <summary>
    /// Reads fields in whatever order the stream gives them until the Stop marker. A field with an
    /// unknown ID, or with a wire type other than the expected one, is skipped. A skipped or absent
    /// field keeps its previous value and flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The matching decrement sits in finally, so the protocol's nesting count stays balanced
      // even when reading throws, including when a table reads its rows through this method.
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
                Paragraph = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.I32) {
                CurMin = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.I32) {
                CurMax = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list is built each time field 50 arrives, so a repeated field 50
                  // replaces the earlier list rather than extending it. Example: a header with
                  // count 3 followed by 100, 200, 300 yields Data [100, 200, 300].
                  Data = new global::System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    int _elem2;
                    _elem2 = iprot.ReadI32();
                    Data.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              if (field.Type == Thrift.Protocol.TType.String) {
                Icon_mini = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // This runs after every field, skipped ones included, to keep the protocol's field
          // framing in step.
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
    /// Writes a struct header, then each present field, then the Stop marker that ends Read's loop.
    /// Example: with only Id = 3 and CurMin = 100 set, the stream holds field 10 = 3, then field 30
    /// = 100, then Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerParagraphConfig");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field; each block overwrites Name, Type and ID before
        // WriteFieldBegin, so a new field must set all three.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        if (Paragraph != null && __isset.paragraph) {
          field.Name = "paragraph";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Paragraph);
          oprot.WriteFieldEnd();
        }
        if (__isset.curMin) {
          field.Name = "curMin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(CurMin);
          oprot.WriteFieldEnd();
        }
        if (__isset.curMax) {
          field.Name = "curMax";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(CurMax);
          oprot.WriteFieldEnd();
        }
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          {
            // The header gives the element type and count that Read uses to know how many I32
            // values follow; an empty list is still written, with count 0.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, Data.Count));
            foreach (int _iter3 in Data)
            {
              oprot.WriteI32(_iter3);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Icon_mini != null && __isset.icon_mini) {
          field.Name = "icon_mini";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Icon_mini);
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

    /// <summary>
    /// Uses the same presence tests as Write, and __first keeps the comma off the first item. With
    /// only Id = 3 and CurMin = 100 set the result is "PlayerParagraphConfig(Id: 3, CurMin: 100)";
    /// with nothing set it is "PlayerParagraphConfig()".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerParagraphConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Paragraph != null && __isset.paragraph) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Paragraph: ");
        __sb.Append(Paragraph);
      }
      if (__isset.curMin) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CurMin: ");
        __sb.Append(CurMin);
      }
      if (__isset.curMax) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CurMax: ");
        __sb.Append(CurMax);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
          __sb.Append(Data);
      }
      if (Icon_mini != null && __isset.icon_mini) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon_mini: ");
        __sb.Append(Icon_mini);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
