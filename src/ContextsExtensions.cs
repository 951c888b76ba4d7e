/*
 * Find the one game entity whose Id or PlayerId value matches, through the primary indices that
 * Contexts.InitializeEntityIndices registers under those same names.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public static class ContextsExtensions {

    public static GameEntity GetEntityWithId(this GameContext context, int value) {
        return ((PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static GameEntity GetEntityWithPlayerId(this GameContext context, int value) {
        return ((PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.PlayerId)).GetEntity(value);
    }
}
