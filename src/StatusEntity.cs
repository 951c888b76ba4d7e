/// <summary>
/// Typed accessors for the five Status-context components on an Entitas entity, each addressed by
/// its index in StatusComponentsLookup. Every component follows one pattern: a getter that casts
/// GetComponent, a has-check, and Add, Replace and Remove methods. Add and Replace take a possibly
/// pooled instance from CreateComponent, set its value, then pass it to AddComponent or
/// ReplaceComponent. Entitas throws when Add targets a component already present, while Replace
/// also works when the component is absent. Reading a getter without the component present fails,
/// so check the matching has property first.
/// </summary>
public sealed class StatusEntity : Entitas.Entity
{
    public FishRun.BattleTimeInSecondComponent battleTimeInSecond { get { return (FishRun.BattleTimeInSecondComponent)GetComponent(StatusComponentsLookup.BattleTimeInSecond); } }
    public bool hasBattleTimeInSecond { get { return HasComponent(StatusComponentsLookup.BattleTimeInSecond); } }

    public void AddBattleTimeInSecond(int newValue) {
        var index = StatusComponentsLookup.BattleTimeInSecond;
        var component = CreateComponent<FishRun.BattleTimeInSecondComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBattleTimeInSecond(int newValue) {
        var index = StatusComponentsLookup.BattleTimeInSecond;
        var component = CreateComponent<FishRun.BattleTimeInSecondComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBattleTimeInSecond() {
        RemoveComponent(StatusComponentsLookup.BattleTimeInSecond);
    }

    public FishRun.GameStateComponent gameState { get { return (FishRun.GameStateComponent)GetComponent(StatusComponentsLookup.GameState); } }
    public bool hasGameState { get { return HasComponent(StatusComponentsLookup.GameState); } }

    public void AddGameState(GameState newValue) {
        var index = StatusComponentsLookup.GameState;
        var component = CreateComponent<FishRun.GameStateComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameState(GameState newValue) {
        var index = StatusComponentsLookup.GameState;
        var component = CreateComponent<FishRun.GameStateComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameState() {
        RemoveComponent(StatusComponentsLookup.GameState);
    }

    public FishRun.GameTimeComponent gameTime { get { return (FishRun.GameTimeComponent)GetComponent(StatusComponentsLookup.GameTime); } }
    public bool hasGameTime { get { return HasComponent(StatusComponentsLookup.GameTime); } }

    public void AddGameTime(float newValue) {
        var index = StatusComponentsLookup.GameTime;
        var component = CreateComponent<FishRun.GameTimeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameTime(float newValue) {
        var index = StatusComponentsLookup.GameTime;
        var component = CreateComponent<FishRun.GameTimeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameTime() {
        RemoveComponent(StatusComponentsLookup.GameTime);
    }

    public FishRun.GameTimeIndexComponent gameTimeIndex { get { return (FishRun.GameTimeIndexComponent)GetComponent(StatusComponentsLookup.GameTimeIndex); } }
    public bool hasGameTimeIndex { get { return HasComponent(StatusComponentsLookup.GameTimeIndex); } }

    public void AddGameTimeIndex(int newValue) {
        var index = StatusComponentsLookup.GameTimeIndex;
        var component = CreateComponent<FishRun.GameTimeIndexComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameTimeIndex(int newValue) {
        var index = StatusComponentsLookup.GameTimeIndex;
        var component = CreateComponent<FishRun.GameTimeIndexComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameTimeIndex() {
        RemoveComponent(StatusComponentsLookup.GameTimeIndex);
    }

    public FishRun.GameTimeUniqueRoundComponent gameTimeUniqueRound { get { return (FishRun.GameTimeUniqueRoundComponent)GetComponent(StatusComponentsLookup.GameTimeUniqueRound); } }
    public bool hasGameTimeUniqueRound { get { return HasComponent(StatusComponentsLookup.GameTimeUniqueRound); } }

    public void AddGameTimeUniqueRound(int newValue) {
        var index = StatusComponentsLookup.GameTimeUniqueRound;
        var component = CreateComponent<FishRun.GameTimeUniqueRoundComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameTimeUniqueRound(int newValue) {
        var index = StatusComponentsLookup.GameTimeUniqueRound;
        var component = CreateComponent<FishRun.GameTimeUniqueRoundComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameTimeUniqueRound() {
        RemoveComponent(StatusComponentsLookup.GameTimeUniqueRound);
    }
}
