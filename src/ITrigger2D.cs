/// <summary>
/// A 2-D trigger script on a view (CircleTrigger2D): CheckedLayer is the layer mask it tests,
/// InitTrigger adds the entity's enter and exit lists once.
/// </summary>
public interface ITrigger2D
{
    int CheckedLayer { get; set; }

    void InitTrigger(Contexts contexts, GameEntity entity);
}
