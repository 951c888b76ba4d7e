namespace Config
{
  #region EmojiConfig
  //This file was auto generated, do not edit
  [System.Serializable]
  public class EmojiConfig : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _id;
    private string _description;
    private int _type;
    private int _triggerWay;
    private System.Collections.Generic.List<double> _params;
    private string _path;
    private string _iconName;

    public EmojiConfig()
    {
    }

    [System.Serializable]
    public struct Isset {
      public bool id;
      public bool description;
      public bool type;
      public bool triggerWay;
      public bool @params;
      public bool path;
      public bool iconName;
    }

    public int Id 
    {
      get { return _id; }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public string Description 
    {
      get { return _description; }
      set {
        __isset.description = true;
        this._description = value;
      }
    }

    public int Type 
    {
      get { return _type; }
      set {
        __isset.type = true;
        this._type = value;
      }
    }

    public int TriggerWay 
    {
      get { return _triggerWay; }
      set {
        __isset.triggerWay = true;
        this._triggerWay = value;
      }
    }

    public System.Collections.Generic.List<double> Params 
    {
      get { return _params; }
      set {
        __isset.@params = true;
        this._params = value;
      }
    }

    public string Path 
    {
      get { return _path; }
      set {
        __isset.path = true;
        this._path = value;
      }
    }

    public string IconName 
    {
      get { return _iconName; }
      set {
        __isset.iconName = true;
        this._iconName = value;
      }
    }

    public Isset __isset;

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
                Description = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.I32) {
                TriggerWay = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Params = new System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    double _elem2;
                    _elem2 = iprot.ReadDouble();
                    Params.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              if (field.Type == Thrift.Protocol.TType.String) {
                Path = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 70:
              if (field.Type == Thrift.Protocol.TType.String) {
                IconName = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EmojiConfig");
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
        if (Description != null && __isset.description) {
          field.Name = "description";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Description);
          oprot.WriteFieldEnd();
        }
        if (__isset.type) {
          field.Name = "type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Type);
          oprot.WriteFieldEnd();
        }
        if (__isset.triggerWay) {
          field.Name = "triggerWay";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(TriggerWay);
          oprot.WriteFieldEnd();
        }
        if (Params != null && __isset.@params) {
          field.Name = "params";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, Params.Count));
            foreach (double _iter3 in Params)
            {
              oprot.WriteDouble(_iter3);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Path != null && __isset.path) {
          field.Name = "path";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Path);
          oprot.WriteFieldEnd();
        }
        if (IconName != null && __isset.iconName) {
          field.Name = "iconName";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 70;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(IconName);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("EmojiConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (__isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (__isset.triggerWay) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TriggerWay: ");
        __sb.Append(TriggerWay);
      }
      if (Params != null && __isset.@params) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Params: ");
        __sb.Append(Params);
      }
      if (Path != null && __isset.path) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Path: ");
        __sb.Append(Path);
      }
      if (IconName != null && __isset.iconName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IconName: ");
        __sb.Append(IconName);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
  #endregion
}
namespace Config
{
  #region EmojiConfigTable
  //This file was auto generated, do not edit
  [System.Serializable]
  public class EmojiConfigTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private System.Collections.Generic.Dictionary<int, EmojiConfig> _table;

    public EmojiConfigTable()
    {
    }

    [System.Serializable]
    public struct Isset {
      public bool table;
    }

    public System.Collections.Generic.Dictionary<int, EmojiConfig> Table 
    {
      get { return _table; }
      set {
        __isset.table = true;
        this._table = value;
      }
    }

    public Isset __isset;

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
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  Table = new System.Collections.Generic.Dictionary<int, EmojiConfig>();
                  Thrift.Protocol.TMap _map4 = iprot.ReadMapBegin();
                  for( int _i5 = 0; _i5 < _map4.Count; ++_i5)
                  {
                    int _key6;
                    EmojiConfig _val7;
                    _key6 = iprot.ReadI32();
                    _val7 = new EmojiConfig();
                    _val7.Read(iprot);
                    Table[_key6] = _val7;
                  }
                  iprot.ReadMapEnd();
                }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EmojiConfigTable");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Table != null && __isset.table) {
          field.Name = "table";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Table.Count));
            foreach (int _iter8 in Table.Keys)
            {
              oprot.WriteI32(_iter8);
              Table[_iter8].Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("EmojiConfigTable(");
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
  #endregion
}
namespace Config
{
  #region FishConfig
  //This file was auto generated, do not edit
  [System.Serializable]
  public class FishConfig : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _id;
    private string _name;
    private string _des;
    private string _model;
    private string _icon;
    private System.Collections.Generic.List<string> _randomAni;
    private double _randomAniInterval;
    private System.Collections.Generic.List<double> _idleRotation;
    private System.Collections.Generic.List<double> _biteRange;
    private Config.MouthType _mouthType;
    private System.Collections.Generic.List<double> _mouthParams;

    public FishConfig()
    {
    }

    [System.Serializable]
    public struct Isset {
      public bool id;
      public bool name;
      public bool des;
      public bool model;
      public bool icon;
      public bool randomAni;
      public bool randomAniInterval;
      public bool idleRotation;
      public bool biteRange;
      public bool mouthType;
      public bool mouthParams;
    }

    public int Id 
    {
      get { return _id; }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public string Name 
    {
      get { return _name; }
      set {
        __isset.name = true;
        this._name = value;
      }
    }

    public string Des 
    {
      get { return _des; }
      set {
        __isset.des = true;
        this._des = value;
      }
    }

    public string Model 
    {
      get { return _model; }
      set {
        __isset.model = true;
        this._model = value;
      }
    }

    public string Icon 
    {
      get { return _icon; }
      set {
        __isset.icon = true;
        this._icon = value;
      }
    }

    public System.Collections.Generic.List<string> RandomAni 
    {
      get { return _randomAni; }
      set {
        __isset.randomAni = true;
        this._randomAni = value;
      }
    }

    public double RandomAniInterval 
    {
      get { return _randomAniInterval; }
      set {
        __isset.randomAniInterval = true;
        this._randomAniInterval = value;
      }
    }

    public System.Collections.Generic.List<double> IdleRotation 
    {
      get { return _idleRotation; }
      set {
        __isset.idleRotation = true;
        this._idleRotation = value;
      }
    }

    public System.Collections.Generic.List<double> BiteRange 
    {
      get { return _biteRange; }
      set {
        __isset.biteRange = true;
        this._biteRange = value;
      }
    }

    public Config.MouthType MouthType 
    {
      get { return _mouthType; }
      set {
        __isset.mouthType = true;
        this._mouthType = value;
      }
    }

    public System.Collections.Generic.List<double> MouthParams 
    {
      get { return _mouthParams; }
      set {
        __isset.mouthParams = true;
        this._mouthParams = value;
      }
    }

    public Isset __isset;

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
                Name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.String) {
                Des = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.String) {
                Model = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.String) {
                Icon = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 60:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  RandomAni = new System.Collections.Generic.List<string>();
                  Thrift.Protocol.TList _list9 = iprot.ReadListBegin();
                  for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                  {
                    string _elem11;
                    _elem11 = iprot.ReadString();
                    RandomAni.Add(_elem11);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 70:
              if (field.Type == Thrift.Protocol.TType.Double) {
                RandomAniInterval = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 80:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  IdleRotation = new System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list12 = iprot.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    double _elem14;
                    _elem14 = iprot.ReadDouble();
                    IdleRotation.Add(_elem14);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 90:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  BiteRange = new System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list15 = iprot.ReadListBegin();
                  for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    double _elem17;
                    _elem17 = iprot.ReadDouble();
                    BiteRange.Add(_elem17);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 100:
              if (field.Type == Thrift.Protocol.TType.I32) {
                MouthType = (Config.MouthType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 110:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  MouthParams = new System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list18 = iprot.ReadListBegin();
                  for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                  {
                    double _elem20;
                    _elem20 = iprot.ReadDouble();
                    MouthParams.Add(_elem20);
                  }
                  iprot.ReadListEnd();
                }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FishConfig");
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
        if (Name != null && __isset.name) {
          field.Name = "name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Name);
          oprot.WriteFieldEnd();
        }
        if (Des != null && __isset.des) {
          field.Name = "des";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Des);
          oprot.WriteFieldEnd();
        }
        if (Model != null && __isset.model) {
          field.Name = "model";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Model);
          oprot.WriteFieldEnd();
        }
        if (Icon != null && __isset.icon) {
          field.Name = "icon";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Icon);
          oprot.WriteFieldEnd();
        }
        if (RandomAni != null && __isset.randomAni) {
          field.Name = "randomAni";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, RandomAni.Count));
            foreach (string _iter21 in RandomAni)
            {
              oprot.WriteString(_iter21);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.randomAniInterval) {
          field.Name = "randomAniInterval";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 70;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(RandomAniInterval);
          oprot.WriteFieldEnd();
        }
        if (IdleRotation != null && __isset.idleRotation) {
          field.Name = "idleRotation";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 80;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, IdleRotation.Count));
            foreach (double _iter22 in IdleRotation)
            {
              oprot.WriteDouble(_iter22);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (BiteRange != null && __isset.biteRange) {
          field.Name = "biteRange";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 90;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, BiteRange.Count));
            foreach (double _iter23 in BiteRange)
            {
              oprot.WriteDouble(_iter23);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.mouthType) {
          field.Name = "mouthType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 100;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)MouthType);
          oprot.WriteFieldEnd();
        }
        if (MouthParams != null && __isset.mouthParams) {
          field.Name = "mouthParams";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 110;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, MouthParams.Count));
            foreach (double _iter24 in MouthParams)
            {
              oprot.WriteDouble(_iter24);
            }
            oprot.WriteListEnd();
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("FishConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (Des != null && __isset.des) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Des: ");
        __sb.Append(Des);
      }
      if (Model != null && __isset.model) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Model: ");
        __sb.Append(Model);
      }
      if (Icon != null && __isset.icon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon: ");
        __sb.Append(Icon);
      }
      if (RandomAni != null && __isset.randomAni) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RandomAni: ");
        __sb.Append(RandomAni);
      }
      if (__isset.randomAniInterval) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RandomAniInterval: ");
        __sb.Append(RandomAniInterval);
      }
      if (IdleRotation != null && __isset.idleRotation) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IdleRotation: ");
        __sb.Append(IdleRotation);
      }
      if (BiteRange != null && __isset.biteRange) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BiteRange: ");
        __sb.Append(BiteRange);
      }
      if (__isset.mouthType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MouthType: ");
        __sb.Append(MouthType);
      }
      if (MouthParams != null && __isset.mouthParams) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MouthParams: ");
        __sb.Append(MouthParams);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
  #endregion
}
namespace Config
{
  #region FishConfigTable
  //This file was auto generated, do not edit
  [System.Serializable]
  public class FishConfigTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private System.Collections.Generic.Dictionary<int, FishConfig> _table;

    public FishConfigTable()
    {
    }

    [System.Serializable]
    public struct Isset {
      public bool table;
    }

    public System.Collections.Generic.Dictionary<int, FishConfig> Table 
    {
      get { return _table; }
      set {
        __isset.table = true;
        this._table = value;
      }
    }

    public Isset __isset;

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
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  Table = new System.Collections.Generic.Dictionary<int, FishConfig>();
                  Thrift.Protocol.TMap _map30 = iprot.ReadMapBegin();
                  for( int _i31 = 0; _i31 < _map30.Count; ++_i31)
                  {
                    int _key32;
                    FishConfig _val33;
                    _key32 = iprot.ReadI32();
                    _val33 = new FishConfig();
                    _val33.Read(iprot);
                    Table[_key32] = _val33;
                  }
                  iprot.ReadMapEnd();
                }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FishConfigTable");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Table != null && __isset.table) {
          field.Name = "table";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Table.Count));
            foreach (int _iter34 in Table.Keys)
            {
              oprot.WriteI32(_iter34);
              Table[_iter34].Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("FishConfigTable(");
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
  #endregion
}
namespace Config
{
  #region GameConfig
  //This file was auto generated, do not edit
  [System.Serializable]
  public class GameConfig : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _id;
    private System.Collections.Generic.List<int> _data;

    public GameConfig()
    {
    }

    [System.Serializable]
    public struct Isset {
      public bool id;
      public bool data;
    }

    public int Id 
    {
      get { return _id; }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public System.Collections.Generic.List<int> Data 
    {
      get { return _data; }
      set {
        __isset.data = true;
        this._data = value;
      }
    }

    public Isset __isset;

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
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Data = new System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list35 = iprot.ReadListBegin();
                  for( int _i36 = 0; _i36 < _list35.Count; ++_i36)
                  {
                    int _elem37;
                    _elem37 = iprot.ReadI32();
                    Data.Add(_elem37);
                  }
                  iprot.ReadListEnd();
                }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GameConfig");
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
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, Data.Count));
            foreach (int _iter38 in Data)
            {
              oprot.WriteI32(_iter38);
            }
            oprot.WriteListEnd();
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("GameConfig(");
      bool __first = true;
      if (__isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
        __sb.Append(Data);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
  #endregion
}
