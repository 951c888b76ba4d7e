/*
 * Carries one item's base data, an int Id and three strings: ItemName, ImageName and
 * ImageName_mini. It reads and writes these as a Thrift struct with field IDs 10, 20, 30 and 40.
 * Setters raise one Isset flag per field, and Read fills fields through those setters, so only
 * fields that arrive with the expected type get marked. Write and ToString skip unmarked fields,
 * and also skip string fields that are null. ItemBaseConfigTable creates these objects and reads
 * them, and it writes them one per map entry.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 物品基础表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class ItemBaseConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Reads as 0 when never set; the Isset flag, not the value, shows whether it was present.
    /// </summary>
    private int _id;
    /// <summary>
    /// May be null. A null string is treated as absent by Write and ToString even when its flag is
    /// set.
    /// </summary>
    private string _itemName;
    private string _imageName;
    private string _imageName_mini;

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
    /// 物品名称
    /// </para>
    /// </summary>
    public string ItemName
    {
      get
      {
        return _itemName;
      }
      set
      {
        __isset.itemName = true;
        this._itemName = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 物品图片
    /// </para>
    /// </summary>
    public string ImageName
    {
      get
      {
        return _imageName;
      }
      set
      {
        __isset.imageName = true;
        this._imageName = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 物品小图片
    /// </para>
    /// </summary>
    public string ImageName_mini
    {
      get
      {
        return _imageName_mini;
      }
      set
      {
        __isset.imageName_mini = true;
        this._imageName_mini = value;
      }
    }


    /// <summary>
    /// All flags start false; only the setters raise them.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool itemName;
      public bool imageName;
      public bool imageName_mini;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Nesting counter on the protocol, lowered again in finally whatever happens during the
      // read.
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
          // Dispatch is by field ID, so the fields may appear in any order.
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
              // A string field sent with another type is skipped, and its property and flag stay
              // as they were.
              if (field.Type == Thrift.Protocol.TType.String) {
                ItemName = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.String) {
                ImageName = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.String) {
                ImageName_mini = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs other than 10, 20, 30 and 40 are skipped, so extra fields in the data do no
            // harm.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ItemBaseConfig");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Id is written whenever flagged, including an explicit 0.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        // Both tests must pass: assigning null through the setter raises the flag, yet the field
        // is still omitted.
        if (ItemName != null && __isset.itemName) {
          field.Name = "itemName";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ItemName);
          oprot.WriteFieldEnd();
        }
        if (ImageName != null && __isset.imageName) {
          field.Name = "imageName";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ImageName);
          oprot.WriteFieldEnd();
        }
        if (ImageName_mini != null && __isset.imageName_mini) {
          field.Name = "imageName_mini";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ImageName_mini);
          oprot.WriteFieldEnd();
        }
        // The stop marker closes the struct even when no field was written.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ItemBaseConfig(");
      bool __first = true;
      // If Id = 7 and ImageName = "a" are set but ItemName was set to null, Id is printed without
      // a separator, ItemName is skipped by its null check, and ImageName gets ", " first, giving
      // "ItemBaseConfig(Id: 7, ImageName: a)".
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (ItemName != null && __isset.itemName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ItemName: ");
        __sb.Append(ItemName);
      }
      if (ImageName != null && __isset.imageName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ImageName: ");
        __sb.Append(ImageName);
      }
      if (ImageName_mini != null && __isset.imageName_mini) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ImageName_mini: ");
        __sb.Append(ImageName_mini);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
