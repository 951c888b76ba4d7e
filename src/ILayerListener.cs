/// <summary>
/// Subscriber to the Layer event: called with the entity and its new layer each time Layer is
/// added or replaced (see LayerEventSystem).
/// </summary>
public interface ILayerListener {
    void OnLayer(GameEntity entity, EnumLayer value);
}
