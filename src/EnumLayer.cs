/// <summary>
/// Unity layer of an entity's view. The values are layer indices (UView sets gameObject.layer
/// to them, triggers test 1 &lt;&lt; value), so they agree with PhysicsLayer and with the masks
/// the detection systems write as numbers: creeps, items and cheese on 20, 21 and 25
/// (TriggerDetectionSystem), traps on 24 (CreepDetectionSystem).
/// </summary>
public enum EnumLayer
{
    Default = 0,
    Creep = 20,
    Item = 21,
    Character = 22,
    Trap = 24,
    Cheese = 25,
}
