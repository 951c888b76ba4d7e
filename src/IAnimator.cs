/// <summary>
/// The animation script on a view (FishRun.UAnimator): Init subscribes it to the entity's
/// motion flags, Bind finds the Unity Animator that plays them.
/// </summary>
public interface IAnimator
{
    void Init(Contexts contexts, GameEntity entity);

    void Bind();
}
