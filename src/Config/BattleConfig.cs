/*
 * Holds one row of the battle parameter table, an integer Id and sixteen lists of doubles that
 * each group several tuning values, and moves it to and from a Thrift protocol. Every property
 * setter marks its field in __isset, and Write and ToString emit a field only when it is marked
 * and, for a list, not null. Field ids run from 10 to 170 in steps of 10 in declaration order.
 * Write and ToString visit the fields in that order, while Read accepts them in any order. Read
 * and Write keep the protocol's recursion depth counter balanced through try/finally.
 */
namespace Config
{
  /// <summary>
  /// <para>
  /// 战斗参数表
  /// </para>
  /// </summary>
  [global::System.Serializable]
  public class BattleConfig : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing value for Id. It reads as 0 until something assigns it, and an unassigned 0 is not
    /// written because its flag stays false.
    /// </summary>
    private int _id;
    /// <summary>
    /// Each list starts null and stays null until Read meets its field or a caller assigns it. The
    /// elements carry no names, so each value's role is given only by its position in the list.
    /// </summary>
    private global::System.Collections.Generic.List<double> _playerVolume;
    private global::System.Collections.Generic.List<double> _playerAngularAcceleration;
    private global::System.Collections.Generic.List<double> _playerSpeed;
    private global::System.Collections.Generic.List<double> _playerMass;
    private global::System.Collections.Generic.List<double> _playerAngular;
    private global::System.Collections.Generic.List<double> _massTranslante;
    private global::System.Collections.Generic.List<double> _mana;
    private global::System.Collections.Generic.List<double> _turboConsume;
    private global::System.Collections.Generic.List<double> _turbo;
    private global::System.Collections.Generic.List<double> _cameraDist;
    private global::System.Collections.Generic.List<double> _playerAcceleration;
    private global::System.Collections.Generic.List<double> _debility;
    private global::System.Collections.Generic.List<double> _bite;
    private global::System.Collections.Generic.List<double> _digestion;
    private global::System.Collections.Generic.List<double> _otherSetting;
    private global::System.Collections.Generic.List<double> _loseControl;

    /// <summary>
    /// 
    /// <para>
    /// ID
    /// </para>
    /// </summary>
    public int Id
    {
      // Returns the stored value without looking at __isset, so an Id that was never set and one
      // set to 0 read the same here.
      get
      {
        return _id;
      }
      set
      {
        // The flag is raised for any value, 0 included, so an Id assigned 0 is written and shown.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 体积：最小、最大、体积减益、体积减少起点、体积增加起点
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> PlayerVolume
    {
      get
      {
        // The list itself is returned, not a copy, so values changed through it appear in later
        // Write and ToString output.
        return _playerVolume;
      }
      set
      {
        // Assigning null still raises the flag; Write and ToString then leave the field out
        // because they also test for null.
        __isset.playerVolume = true;
        this._playerVolume = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 角加速度：最小、最大、减益、增益
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> PlayerAngularAcceleration
    {
      get
      {
        return _playerAngularAcceleration;
      }
      set
      {
        // Flag first, then value, as in every setter here. A new list replaces the old one whole,
        // with no merge.
        __isset.playerAngularAcceleration = true;
        this._playerAngularAcceleration = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 速度：最小、最大、减益、增益、刹车
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> PlayerSpeed
    {
      get
      {
        return _playerSpeed;
      }
      set
      {
        // The assigned list is kept as given, so the caller and this object share it from here on.
        __isset.playerSpeed = true;
        this._playerSpeed = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 质量：初始、减少起点、增加起点、最小、最大、减少系数、增加系数
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> PlayerMass
    {
      get
      {
        return _playerMass;
      }
      set
      {
        // No count is checked. A PlayerMass list shorter than the roles named above is stored and
        // written as it is, and any reading of a missing position is left to the caller.
        __isset.playerMass = true;
        this._playerMass = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 转向：最小转速、最大转速、最小速度系数
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> PlayerAngular
    {
      get
      {
        return _playerAngular;
      }
      set
      {
        // The flag is set only inside the setter, so code in this class that filled the private
        // field directly would bypass it, and Write would then leave the field out.
        __isset.playerAngular = true;
        this._playerAngular = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 质量转化：X、Y、头、身、尾
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> MassTranslante
    {
      get
      {
        return _massTranslante;
      }
      set
      {
        __isset.massTranslante = true;
        this._massTranslante = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 魔法：最大、初始、每秒回复
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> Mana
    {
      get
      {
        // Getters never create a list, so Mana is null on a new object until it is read or
        // assigned, and callers must test for that.
        return _mana;
      }
      set
      {
        __isset.mana = true;
        this._mana = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 加速消耗：最小、最大、减益、增益、系数
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> TurboConsume
    {
      get
      {
        return _turboConsume;
      }
      set
      {
        __isset.turboConsume = true;
        this._turboConsume = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 加速：持续时间、CD、攻击动作时间
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> Turbo
    {
      get
      {
        return _turbo;
      }
      set
      {
        __isset.turbo = true;
        this._turbo = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 镜头：最小高度、最大高度
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> CameraDist
    {
      get
      {
        return _cameraDist;
      }
      set
      {
        // Setters do no range check, so values such as a minimum above its maximum are stored as
        // given.
        __isset.cameraDist = true;
        this._cameraDist = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 动力：最小、最大、减益、增益、刹车
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> PlayerAcceleration
    {
      get
      {
        return _playerAcceleration;
      }
      set
      {
        __isset.playerAcceleration = true;
        this._playerAcceleration = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 虚弱：阈值、持续时间、回复魔法、速度、转速
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> Debility
    {
      get
      {
        return _debility;
      }
      set
      {
        __isset.debility = true;
        this._debility = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 啃食：CD、回血、最大角度、最小角度、速度
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> Bite
    {
      get
      {
        // Reading the property never touches the flag, so looking at Bite does not change what
        // Write sends.
        return _bite;
      }
      set
      {
        __isset.bite = true;
        this._bite = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 消化：速度、转弯开启、攻击开启、生命加成、T基础、T最大、T最小、N、攻击加成
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> Digestion
    {
      get
      {
        return _digestion;
      }
      set
      {
        __isset.digestion = true;
        this._digestion = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 其他：每格生命值
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> OtherSetting
    {
      get
      {
        return _otherSetting;
      }
      set
      {
        // OtherSetting names a single role, yet it is still a list, so that one value sits at
        // index 0.
        __isset.otherSetting = true;
        this._otherSetting = value;
      }
    }

    /// <summary>
    /// 
    /// <para>
    /// 失控：时间1-3、K、最小速度1、最大速度1、最小速度2、最大速度2、V1-V3
    /// </para>
    /// </summary>
    public global::System.Collections.Generic.List<double> LoseControl
    {
      get
      {
        return _loseControl;
      }
      set
      {
        // As with every list, the flag records that the field was assigned, not that the list
        // holds values; an empty list is marked and written.
        __isset.loseControl = true;
        this._loseControl = value;
      }
    }


    /// <summary>
    /// Public, so a caller can clear one flag to leave that field out of Write while the object
    /// keeps its value.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool id;
      public bool playerVolume;
      public bool playerAngularAcceleration;
      public bool playerSpeed;
      public bool playerMass;
      public bool playerAngular;
      public bool massTranslante;
      public bool mana;
      public bool turboConsume;
      public bool turbo;
      public bool cameraDist;
      public bool playerAcceleration;
      public bool debility;
      public bool bite;
      public bool digestion;
      public bool otherSetting;
      public bool loseControl;
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order they arrive. A field absent from the
    /// stream keeps its current value and flag, so reading into an object that already holds data
    /// mixes old and new fields.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raised before anything is read and lowered in finally, so the protocol's depth counter
      // returns to its starting value even when a read throws partway.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        // Opens the struct; the matching ReadStructEnd comes only after the Stop field.
        iprot.ReadStructBegin();
        while (true)
        {
          // ReadFieldBegin gives the id and wire type of the next field, and both decide what
          // happens below.
          field = iprot.ReadFieldBegin();
          // Stop is the only way out of this loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // The switch goes by id first and then checks the wire type inside each case.
          switch (field.ID)
          {
            // Field 10 is taken only when it is typed I32. A field 10 of any other type goes to
            // Skip and leaves Id and its flag unchanged.
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              // A list field of any type other than List goes to Skip, which consumes its whole
              // value so that the next field header is read from the right place.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list replaces whatever was there, so values are never appended to an
                  // earlier read. Example: a header count of 5 leads to five ReadDouble calls and
                  // a five-element list in stream order.
                  PlayerVolume = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    double _elem2;
                    _elem2 = iprot.ReadDouble();
                    PlayerVolume.Add(_elem2);
                  }
                  // ReadListEnd closes the list before ReadFieldEnd below closes the field.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  PlayerAngularAcceleration = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list3 = iprot.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    double _elem5;
                    _elem5 = iprot.ReadDouble();
                    PlayerAngularAcceleration.Add(_elem5);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 40:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Assigning through the setter marks the field before any element is read. A
                  // list with count 0 therefore becomes an empty, marked list, and Write sends it
                  // back as an empty list.
                  PlayerSpeed = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list6 = iprot.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    double _elem8;
                    _elem8 = iprot.ReadDouble();
                    PlayerSpeed.Add(_elem8);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 50:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A list field repeated in one stream is read twice, and the second list
                  // replaces the first.
                  PlayerMass = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list9 = iprot.ReadListBegin();
                  for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                  {
                    double _elem11;
                    _elem11 = iprot.ReadDouble();
                    PlayerMass.Add(_elem11);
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
                  // The new list is assigned before its loop runs, so a failure partway leaves a
                  // partly filled list already in the property.
                  PlayerAngular = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list12 = iprot.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    double _elem14;
                    _elem14 = iprot.ReadDouble();
                    PlayerAngular.Add(_elem14);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 70:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  MassTranslante = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list15 = iprot.ReadListBegin();
                  for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    double _elem17;
                    _elem17 = iprot.ReadDouble();
                    MassTranslante.Add(_elem17);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 80:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Example: a stream list of three doubles fills Mana[0], Mana[1] and Mana[2] in
                  // that order, and each index keeps the role the property's comment gives it.
                  Mana = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list18 = iprot.ReadListBegin();
                  for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                  {
                    double _elem20;
                    _elem20 = iprot.ReadDouble();
                    Mana.Add(_elem20);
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
                  TurboConsume = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list21 = iprot.ReadListBegin();
                  for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                  {
                    double _elem23;
                    _elem23 = iprot.ReadDouble();
                    TurboConsume.Add(_elem23);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 100:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // If the field comes a second time with the wrong type, the list from the first
                  // read stays, because Skip does not touch the property.
                  Turbo = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list24 = iprot.ReadListBegin();
                  for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                  {
                    double _elem26;
                    _elem26 = iprot.ReadDouble();
                    Turbo.Add(_elem26);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 110:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Values are stored exactly as read; no clamping or ordering is applied to them
                  // here.
                  CameraDist = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list27 = iprot.ReadListBegin();
                  for( int _i28 = 0; _i28 < _list27.Count; ++_i28)
                  {
                    double _elem29;
                    _elem29 = iprot.ReadDouble();
                    CameraDist.Add(_elem29);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 120:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  PlayerAcceleration = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list30 = iprot.ReadListBegin();
                  for( int _i31 = 0; _i31 < _list30.Count; ++_i31)
                  {
                    double _elem32;
                    _elem32 = iprot.ReadDouble();
                    PlayerAcceleration.Add(_elem32);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 130:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The header's count is the loop bound, so a count of 0 skips the loop, and only
                  // the list's begin and end are read.
                  Debility = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list33 = iprot.ReadListBegin();
                  for( int _i34 = 0; _i34 < _list33.Count; ++_i34)
                  {
                    double _elem35;
                    _elem35 = iprot.ReadDouble();
                    Debility.Add(_elem35);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 140:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Bite = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list36 = iprot.ReadListBegin();
                  for( int _i37 = 0; _i37 < _list36.Count; ++_i37)
                  {
                    double _elem38;
                    _elem38 = iprot.ReadDouble();
                    Bite.Add(_elem38);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 150:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Digestion = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list39 = iprot.ReadListBegin();
                  for( int _i40 = 0; _i40 < _list39.Count; ++_i40)
                  {
                    double _elem41;
                    _elem41 = iprot.ReadDouble();
                    Digestion.Add(_elem41);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 160:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Example: a one-element list yields OtherSetting with a single value at index
                  // 0.
                  OtherSetting = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list42 = iprot.ReadListBegin();
                  for( int _i43 = 0; _i43 < _list42.Count; ++_i43)
                  {
                    double _elem44;
                    _elem44 = iprot.ReadDouble();
                    OtherSetting.Add(_elem44);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 170:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // LoseControl, field 170, has the highest id this class knows.
                  LoseControl = new global::System.Collections.Generic.List<double>();
                  Thrift.Protocol.TList _list45 = iprot.ReadListBegin();
                  for( int _i46 = 0; _i46 < _list45.Count; ++_i46)
                  {
                    double _elem47;
                    _elem47 = iprot.ReadDouble();
                    LoseControl.Add(_elem47);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field ids are skipped whole, so a stream with extra fields still reads.
            // Those values are dropped and never written back by Write.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Runs after every field, whether read or skipped, before the next header is read.
          iprot.ReadFieldEnd();
        }
        // Reached only through the Stop break, and it pairs with ReadStructBegin above.
        iprot.ReadStructEnd();
      }
      finally
      {
        // Only the counter is restored here; fields read before a failure stay in the object.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes only marked, non-null fields in id order, then the Stop marker that Read waits for.
    /// With nothing marked it writes an empty struct that holds only Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; whether it appears in the output is up to the
        // protocol in use.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BattleConfig");
        oprot.WriteStructBegin(struc);
        // One TField is reused for all fields. Name, Type and ID are each overwritten before every
        // WriteFieldBegin, so none can carry over from the previous field.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Id has no null test because an int cannot be null; the flag alone decides.
        if (__isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          // Id goes out as field 10 with type I32, which is what case 10 in Read accepts.
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Id);
          oprot.WriteFieldEnd();
        }
        // Both tests must pass: a marked null list is left out, and so is a filled list whose flag
        // a caller cleared.
        if (PlayerVolume != null && __isset.playerVolume) {
          field.Name = "playerVolume";
          field.Type = Thrift.Protocol.TType.List;
          // Id 20 must match case 20 in Read. With a mismatch the reader skips the field, or puts
          // it into another list field that has the new id.
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          {
            // The header carries element type Double and the count at this moment. Example: a list
            // of 4 values gives a header with count 4 and then four doubles.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, PlayerVolume.Count));
            foreach (double _iter48 in PlayerVolume)
            {
              oprot.WriteDouble(_iter48);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (PlayerAngularAcceleration != null && __isset.playerAngularAcceleration) {
          field.Name = "playerAngularAcceleration";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, PlayerAngularAcceleration.Count));
            foreach (double _iter49 in PlayerAngularAcceleration)
            {
              oprot.WriteDouble(_iter49);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // A marked empty list is still written, as a header with count 0 and no elements.
        if (PlayerSpeed != null && __isset.playerSpeed) {
          field.Name = "playerSpeed";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 40;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, PlayerSpeed.Count));
            foreach (double _iter50 in PlayerSpeed)
            {
              oprot.WriteDouble(_iter50);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (PlayerMass != null && __isset.playerMass) {
          field.Name = "playerMass";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 50;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, PlayerMass.Count));
            foreach (double _iter51 in PlayerMass)
            {
              oprot.WriteDouble(_iter51);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (PlayerAngular != null && __isset.playerAngular) {
          field.Name = "playerAngular";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 60;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, PlayerAngular.Count));
            foreach (double _iter52 in PlayerAngular)
            {
              oprot.WriteDouble(_iter52);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (MassTranslante != null && __isset.massTranslante) {
          field.Name = "massTranslante";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 70;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, MassTranslante.Count));
            foreach (double _iter53 in MassTranslante)
            {
              oprot.WriteDouble(_iter53);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Its position in the output follows this sequence of blocks, not the order in which
        // fields were assigned or read.
        if (Mana != null && __isset.mana) {
          field.Name = "mana";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 80;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, Mana.Count));
            foreach (double _iter54 in Mana)
            {
              oprot.WriteDouble(_iter54);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (TurboConsume != null && __isset.turboConsume) {
          field.Name = "turboConsume";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 90;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, TurboConsume.Count));
            foreach (double _iter55 in TurboConsume)
            {
              oprot.WriteDouble(_iter55);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The foreach writes elements in list order, which is the order Read restores them in.
        if (Turbo != null && __isset.turbo) {
          field.Name = "turbo";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 100;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, Turbo.Count));
            foreach (double _iter56 in Turbo)
            {
              oprot.WriteDouble(_iter56);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (CameraDist != null && __isset.cameraDist) {
          field.Name = "cameraDist";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 110;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, CameraDist.Count));
            foreach (double _iter57 in CameraDist)
            {
              oprot.WriteDouble(_iter57);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (PlayerAcceleration != null && __isset.playerAcceleration) {
          field.Name = "playerAcceleration";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 120;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, PlayerAcceleration.Count));
            foreach (double _iter58 in PlayerAcceleration)
            {
              oprot.WriteDouble(_iter58);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Debility != null && __isset.debility) {
          field.Name = "debility";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 130;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, Debility.Count));
            foreach (double _iter59 in Debility)
            {
              oprot.WriteDouble(_iter59);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Bite != null && __isset.bite) {
          field.Name = "bite";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 140;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, Bite.Count));
            foreach (double _iter60 in Bite)
            {
              oprot.WriteDouble(_iter60);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Read in this class matches on the id, not on this name.
        if (Digestion != null && __isset.digestion) {
          field.Name = "digestion";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 150;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, Digestion.Count));
            foreach (double _iter61 in Digestion)
            {
              oprot.WriteDouble(_iter61);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Each block closes with WriteListEnd and then WriteFieldEnd, mirroring ReadListEnd and
        // ReadFieldEnd in Read.
        if (OtherSetting != null && __isset.otherSetting) {
          field.Name = "otherSetting";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 160;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, OtherSetting.Count));
            foreach (double _iter62 in OtherSetting)
            {
              oprot.WriteDouble(_iter62);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The last field block. A new field needs its own block here, a case in Read and a flag in
        // Isset.
        if (LoseControl != null && __isset.loseControl) {
          field.Name = "loseControl";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 170;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Double, LoseControl.Count));
            foreach (double _iter63 in LoseControl)
            {
              oprot.WriteDouble(_iter63);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Ends the field list; Read's loop stops only on this marker.
        oprot.WriteFieldStop();
        // Closes the struct opened by WriteStructBegin; the order of begin, fields, stop and end
        // must stay as is.
        oprot.WriteStructEnd();
      }
      finally
      {
        // Lowered on every exit, so a failed write leaves the counter where it began, though part
        // of the struct may already be written.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Shows marked, non-null fields as 'Name: value' joined by ', '. For example, it gives
    /// 'BattleConfig(Id: 3)' when only Id is marked, and 'BattleConfig()' when nothing is marked.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BattleConfig(");
      bool __first = true;
      if (__isset.id) {
        // __first suppresses the separator before the first field shown, whichever field that
        // turns out to be.
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      // A list needs both its flag and a non-null value to be shown, the same test Write uses.
      if (PlayerVolume != null && __isset.playerVolume) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerVolume: ");
          // StringBuilder.Append calls the list's ToString, which yields its type name, not its
          // values.
          __sb.Append(PlayerVolume);
      }
      if (PlayerAngularAcceleration != null && __isset.playerAngularAcceleration) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerAngularAcceleration: ");
          __sb.Append(PlayerAngularAcceleration);
      }
      if (PlayerSpeed != null && __isset.playerSpeed) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerSpeed: ");
          __sb.Append(PlayerSpeed);
      }
      if (PlayerMass != null && __isset.playerMass) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerMass: ");
          __sb.Append(PlayerMass);
      }
      if (PlayerAngular != null && __isset.playerAngular) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerAngular: ");
          __sb.Append(PlayerAngular);
      }
      if (MassTranslante != null && __isset.massTranslante) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MassTranslante: ");
          __sb.Append(MassTranslante);
      }
      if (Mana != null && __isset.mana) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mana: ");
          __sb.Append(Mana);
      }
      if (TurboConsume != null && __isset.turboConsume) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TurboConsume: ");
          __sb.Append(TurboConsume);
      }
      if (Turbo != null && __isset.turbo) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Turbo: ");
          __sb.Append(Turbo);
      }
      if (CameraDist != null && __isset.cameraDist) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CameraDist: ");
          __sb.Append(CameraDist);
      }
      if (PlayerAcceleration != null && __isset.playerAcceleration) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerAcceleration: ");
          __sb.Append(PlayerAcceleration);
      }
      if (Debility != null && __isset.debility) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Debility: ");
          __sb.Append(Debility);
      }
      if (Bite != null && __isset.bite) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bite: ");
          __sb.Append(Bite);
      }
      if (Digestion != null && __isset.digestion) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Digestion: ");
          __sb.Append(Digestion);
      }
      if (OtherSetting != null && __isset.otherSetting) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("OtherSetting: ");
          __sb.Append(OtherSetting);
      }
      // LoseControl is shown last, following the id order used by Write.
      if (LoseControl != null && __isset.loseControl) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LoseControl: ");
          __sb.Append(LoseControl);
      }
      // The closing parenthesis is added even when no field was shown.
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
