/// <summary>
/// Layer masks for the physics queries: each is the bit of its EnumLayer, so masks combine with
/// |. Plyaer (sic) is the players' layer; Sensor is the traps' layer.
/// </summary>
public enum PhysicsLayer
{
    Plyaer = 1 << (int)EnumLayer.Character,
    Monster = 1 << (int)EnumLayer.Creep,
    Item = 1 << (int)EnumLayer.Item,
    Cheese = 1 << (int)EnumLayer.Cheese,
    Sensor = 1 << (int)EnumLayer.Trap,
}
