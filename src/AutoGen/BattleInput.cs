/*
 * Collects the local player's battle commands, sends them to the server in batches, and replays
 * the commands the server returns for each frame. Move, MoveStop, CastTurbo and CastAxe each build
 * a FrameCommand tagged with the local player id and queue it. CollectionInput, called from the
 * lock-step loop, serializes the whole queue into one CSFrame and then empties it. ExecuteFrame
 * takes a server FrameData, turns each byte array back into a FrameCommand, and dispatches on its
 * Type either to the player's entity movement or to the spell service. FrameCommand is the Thrift
 * struct carried in both directions, and it writes only the fields that have been assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LockStep;
using Communication;
using AutoGen;
using Framework.Network;
using FishRun;

/// <summary>
/// Used as one shared instance. _commandList is the only state carried between the input calls that
/// fill it and CollectionInput, which sends it and then empties it.
/// </summary>
public class BattleInput : Singleton<BattleInput>
{
    private BattleProxy _battleProxy;
    List<ICommand> _commandList = new List<ICommand>();
    public BattleInput()
    {
    }

    /// <summary>
    /// The facade is queried only while the cached value is null, so a lookup that returns null is
    /// retried on the next access.
    /// </summary>
    private BattleProxy battleProxy
    {
        get
        {
            if (_battleProxy == null)
            {
                _battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
            }
            return this._battleProxy;
        }
    }

    /// <summary>
    /// LockStepManager calls this once per fixed step while a battle runs. Nothing is sent when no
    /// command was queued since the last call.
    /// </summary>
    public void CollectionInput()
    {
        if (_commandList.Count > 0)
        {
            SendInputToServer();
            // Clearing after the send puts each queued command into exactly one CSFrame. Clearing
            // first would drop the commands unsent.
            ResetInput();
        }

    }
    /// <summary>
    /// Holds the last direction sent by Move. It starts as Vector2.zero converted to a Vector3
    /// (0,0,0), so a zero-direction Move at start is ignored.
    /// </summary>
    Vector3 moveDir = Vector2.zero;

    public void Move(Vector3 dir)
    {
        // Repeating the same direction queues nothing, so a held input produces one command per
        // change rather than one per step.
        if (dir == moveDir)
            return;
        this.moveDir = dir;
        var cmdMove = new FrameCommand()
        {
            OperateId = battleProxy.LocalPlayerId,
            Type = (int) CommandType.Move,
            Dir = dir.ToThrift()
        };
        AddInput(cmdMove);
    }
    public void MoveStop()
    {
        // Resetting the remembered direction lets a later Move in the pre-stop direction be sent
        // instead of being dropped as a repeat. This command never sets Dir, so only the id and
        // type fields are written.
        moveDir = Vector2.zero;
        var cmdMove = new FrameCommand()
        {
            OperateId = battleProxy.LocalPlayerId,
            Type = (int) CommandType.StopMove,
        };
        AddInput(cmdMove);
    }
    public void CastTurbo(Vector3 pos)
    {
        // The target position travels in the Dir field. Unlike Move, repeated casts are not
        // deduplicated.
        var cmdTurboSpell = new FrameCommand()
        {
            OperateId = battleProxy.LocalPlayerId,
            Type = (int) CommandType.TurboSpell,
            Dir = pos.ToThrift()
        };
        AddInput(cmdTurboSpell);
    }
    public void CastAxe()
    {
        var cmdAxe = new FrameCommand()
        {
            OperateId = battleProxy.LocalPlayerId,
            Type = (int)CommandType.AxeAttack
        };
        AddInput(cmdAxe);

    }
    /// <summary>
    /// SendInputToServer later casts every queued command to FrameCommand, so callers pass
    /// FrameCommand instances.
    /// </summary>
    protected void AddInput(ICommand commandData)
    {
        var cmd = commandData as FrameCommand;
        int id = cmd.OperateId;
        _commandList.Add(commandData);
    }
    //****************协议处理发送******************

    void SendInputToServer()
    {
        if (_commandList.Count > 0)
        {
            // All queued commands go into a single message. Each one is Thrift-serialized to its
            // own byte array in queue order, so a Move followed by an AxeAttack becomes a
            // two-entry CommandList.
            var cs = new CSFrame();
            cs.IntpuFrame = new FrameData();
            cs.IntpuFrame.CommandList = new List<byte[]>();
            var itr = _commandList.GetEnumerator();
            while (itr.MoveNext())
            {
                FrameCommand f = itr.Current as FrameCommand;
                cs.IntpuFrame.CommandList.Add(ThriftSerialize.Serialize(f));
            }
            NetworkManager.Instance.SendMsgToServer(cs);
        }
    }

    protected void ResetInput()
    {
        _commandList.Clear();
    }

    /// <summary>
    /// A null frame, a missing command list or an empty command list does nothing. Otherwise each
    /// byte array is decoded into a new FrameCommand and handled in list order.
    /// </summary>
    public void ExecuteFrame(FrameData frame)
    {
        if (frame == null || frame.CommandList == null || frame.CommandList.Count <= 0)
            return;
        var itr = frame.CommandList.GetEnumerator();
        while (itr.MoveNext())
        {
            var b = itr.Current;
            var cmd = new FrameCommand();
            ThriftSerialize.DeSerialize(cmd, b);
            // Spell and Attack both reach SpellService.CastSpell with the type passed through. A
            // type with no case below is decoded and then ignored.
            switch (cmd.Type)
            {
                case (int)CommandType.Spell:
                    OnCastSpell(cmd);
                    break;
                case (int)CommandType.Move:
                    OnMove(cmd);
                    break;
                case (int)CommandType.StopMove:
                    OnMoveStop(cmd);
                    break;
                case (int)CommandType.Attack:
                    OnCastAttack(cmd);
                    break;
                case (int)CommandType.AxeAttack:
                    OnAxeAttack(cmd);
                    break;
            }
        }
    }


    void OnCastSpell(FrameCommand cmd)
    {

        Services.Instance.SpellService.CastSpell(cmd.OperateId, (CommandType)cmd.Type);
    }

    void OnAxeAttack(FrameCommand cmd)
    {
        Services.Instance.SpellService.AxeAttack(cmd.OperateId, (CommandType)cmd.Type);
    }
    /// <summary>
    /// The character's move direction is updated only when an entity exists for the player id and
    /// it has a controlled character; otherwise the command has no effect.
    /// </summary>
    void OnMove(FrameCommand cmd)
    {
        var idEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(cmd.OperateId);
        if (idEntity != null && idEntity.hasControlledCharacter)
        {
            Vector3 dir = cmd.Dir.ToVector3();
            // The received y becomes the ground z and y is zeroed, so (0.6, 0.8, 0) becomes (0.6,
            // 0, 0.8).
            dir = new Vector3(dir.x,0,dir.y);
            idEntity.controlledCharacter.value.ReplaceMoveDir(dir);
        }
    }
    /// <summary>
    /// Uses the same lookup and guard as OnMove but sets a zero direction.
    /// </summary>
    void OnMoveStop(FrameCommand cmd)
    {
        var idEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(cmd.OperateId);
        if (idEntity != null && idEntity.hasControlledCharacter)
        {
            idEntity.controlledCharacter.value.ReplaceMoveDir(Vector3.zero);
        }
    }
    void OnCastDebility(FrameCommand cmd)
    {
        Services.Instance.SpellService.CastSpell(cmd.OperateId, (CommandType)cmd.Type);
    }
    void OnCastAttack(FrameCommand cmd)
    {
        Services.Instance.SpellService.CastSpell(cmd.OperateId, (CommandType)cmd.Type);
    }
}

namespace AutoGen
{
    /// <summary>
    /// Thrift struct carried as serialized bytes inside CSFrame and FrameData. Its wire field IDs
    /// run from 10 to 60 in steps of 10.
    /// </summary>
    [Serializable]
    public class FrameCommand : ICommand, Thrift.Protocol.TBase
    {
        /// <summary>
        /// Each property setter raises one of these flags. Write and ToString include only flagged
        /// fields, so a default-constructed command writes an empty struct.
        /// </summary>
        [Serializable]
        public struct Isset
        {
            public bool operateId;
            public bool type;
            public bool dir;
            public bool argv1;
            public bool argv2;
            public bool argv3;
        }

        private int _operateId;

        public int OperateId
        {
            get
            {
                return this._operateId;
            }
            set
            {
                this.__isset.operateId = true;
                this._operateId = value;
            }
        }

        private int _type;

        public int Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this.__isset.type = true;
                this._type = value;
            }
        }

        private TVector3 _dir;

        public TVector3 Dir
        {
            get
            {
                return this._dir;
            }
            set
            {
                this.__isset.dir = true;
                this._dir = value;
            }
        }

        private int _argv1;

        public int Argv1
        {
            get
            {
                return this._argv1;
            }
            set
            {
                this.__isset.argv1 = true;
                this._argv1 = value;
            }
        }

        private int _argv2;

        public int Argv2
        {
            get
            {
                return this._argv2;
            }
            set
            {
                this.__isset.argv2 = true;
                this._argv2 = value;
            }
        }

        private int _argv3;

        public int Argv3
        {
            get
            {
                return this._argv3;
            }
            set
            {
                this.__isset.argv3 = true;
                this._argv3 = value;
            }
        }


        /// <summary>
        /// Public, so a caller can clear a flag to leave a field out of Write. Read assigns through
        /// the properties, so a decoded command re-encodes the same fields.
        /// </summary>
        public Isset __isset;

        public FrameCommand()
        {
        }

        /// <summary>
        /// Reads fields until the Stop marker. A known ID with an unexpected wire type, or an
        /// unknown ID, is skipped rather than failing. Fields absent from the input keep their
        /// current values.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol iprot)
        {
            // The increment is paired with the decrement in finally, so the depth stays balanced
            // even when reading throws.
            iprot.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 10:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                OperateId = iprot.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 20:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                Type = iprot.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 30:
                            if (field.Type == Thrift.Protocol.TType.Struct)
                            {
                                Dir = new TVector3();
                                Dir.Read(iprot);
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 40:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                Argv1 = iprot.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 50:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                Argv2 = iprot.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 60:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                Argv3 = iprot.ReadI32();
                            }
                            else
                            {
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

        /// <summary>
        /// Writes flagged fields in ID order and ends with a Stop field. A flagged Dir that is null
        /// is omitted.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FrameCommand");
                oprot.WriteStructBegin(struc);
                // One TField object is reused, with its name, type and ID overwritten before each
                // WriteFieldBegin.
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                if (__isset.operateId)
                {
                    field.Name = "operateId";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 10;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(OperateId);
                    oprot.WriteFieldEnd();
                }
                if (__isset.type)
                {
                    field.Name = "type";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 20;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Type);
                    oprot.WriteFieldEnd();
                }
                if (Dir != null && __isset.dir)
                {
                    field.Name = "dir";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 30;
                    oprot.WriteFieldBegin(field);
                    Dir.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (__isset.argv1)
                {
                    field.Name = "argv1";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 40;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Argv1);
                    oprot.WriteFieldEnd();
                }
                if (__isset.argv2)
                {
                    field.Name = "argv2";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 50;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Argv2);
                    oprot.WriteFieldEnd();
                }
                if (__isset.argv3)
                {
                    field.Name = "argv3";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 60;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Argv3);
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
        /// Lists only flagged fields, separated by commas; a command with just OperateId 3 and Type
        /// 2 set prints FrameCommand(OperateId: 3, Type: 2).
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder __sb = new System.Text.StringBuilder("FrameCommand(");
            bool __first = true;
            if (__isset.operateId)
            {
                if (!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("OperateId: ");
                __sb.Append(OperateId);
            }
            if (__isset.type)
            {
                if (!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Type: ");
                __sb.Append(Type);
            }
            if (Dir != null && __isset.dir)
            {
                if (!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Dir: ");
                __sb.Append(Dir == null ? "<null>" : Dir.ToString());
            }
            if (__isset.argv1)
            {
                if (!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Argv1: ");
                __sb.Append(Argv1);
            }
            if (__isset.argv2)
            {
                if (!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Argv2: ");
                __sb.Append(Argv2);
            }
            if (__isset.argv3)
            {
                if (!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Argv3: ");
                __sb.Append(Argv3);
            }
            __sb.Append(")");
            return __sb.ToString();
        }
    }

}
