// Kinds of player command carried in FrameCommand.Type.
namespace LockStep
{
    /// <summary>
    /// BattleInput.ExecuteFrame has cases for Move, StopMove, Spell, Attack and AxeAttack, which
    /// must differ. The turbo button queues TurboSpell, which has no case of its own, and
    /// SpellService.CastSpell acts only on CastSpell; TurboSpell and CastSpell are the same value
    /// as Spell, so a turbo command is routed to CastSpell and casts the turbo.
    /// </summary>
    public enum CommandType
    {
        Move = 1,
        StopMove = 2,
        Spell = 3,
        TurboSpell = Spell,
        CastSpell = Spell,
        Attack = 4,
        AxeAttack = 5,
    }
}
