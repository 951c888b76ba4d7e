/// <summary>
/// Builds the Unity side of an entity: its prefab with view, collider, trigger and animator
/// (LoadAsset) and the named effects parented to its view.
/// </summary>
public interface IViewService
{
    void LoadAsset(Contexts contexts, GameEntity entity, string assetName);

    void LoadEffect(Contexts contexts, GameEntity entity, string effectName);
}
