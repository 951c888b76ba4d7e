/// <summary>
/// Matchers for the Status context. Each single-component property builds an AllOf matcher for its
/// index on first access, sets componentNames so the matcher prints readable names, and caches it
/// in a static field, so later calls return the same instance. The AllOf and AnyOf helpers forward
/// to Entitas and build a new matcher on every call without caching. AllOf requires every listed
/// component on an entity, and AnyOf requires at least one.
/// </summary>
public sealed class StatusMatcher {

    static Entitas.IMatcher<StatusEntity> _matcherBattleTimeInSecond;

    public static Entitas.IMatcher<StatusEntity> BattleTimeInSecond {
        get {
            if (_matcherBattleTimeInSecond == null) {
                var matcher = (Entitas.Matcher<StatusEntity>)Entitas.Matcher<StatusEntity>.AllOf(StatusComponentsLookup.BattleTimeInSecond);
                matcher.componentNames = StatusComponentsLookup.componentNames;
                _matcherBattleTimeInSecond = matcher;
            }

            return _matcherBattleTimeInSecond;
        }
    }

    static Entitas.IMatcher<StatusEntity> _matcherGameState;

    public static Entitas.IMatcher<StatusEntity> GameState {
        get {
            if (_matcherGameState == null) {
                var matcher = (Entitas.Matcher<StatusEntity>)Entitas.Matcher<StatusEntity>.AllOf(StatusComponentsLookup.GameState);
                matcher.componentNames = StatusComponentsLookup.componentNames;
                _matcherGameState = matcher;
            }

            return _matcherGameState;
        }
    }

    static Entitas.IMatcher<StatusEntity> _matcherGameTime;

    public static Entitas.IMatcher<StatusEntity> GameTime {
        get {
            if (_matcherGameTime == null) {
                var matcher = (Entitas.Matcher<StatusEntity>)Entitas.Matcher<StatusEntity>.AllOf(StatusComponentsLookup.GameTime);
                matcher.componentNames = StatusComponentsLookup.componentNames;
                _matcherGameTime = matcher;
            }

            return _matcherGameTime;
        }
    }

    static Entitas.IMatcher<StatusEntity> _matcherGameTimeIndex;

    public static Entitas.IMatcher<StatusEntity> GameTimeIndex {
        get {
            if (_matcherGameTimeIndex == null) {
                var matcher = (Entitas.Matcher<StatusEntity>)Entitas.Matcher<StatusEntity>.AllOf(StatusComponentsLookup.GameTimeIndex);
                matcher.componentNames = StatusComponentsLookup.componentNames;
                _matcherGameTimeIndex = matcher;
            }

            return _matcherGameTimeIndex;
        }
    }

    static Entitas.IMatcher<StatusEntity> _matcherGameTimeUniqueRound;

    public static Entitas.IMatcher<StatusEntity> GameTimeUniqueRound {
        get {
            if (_matcherGameTimeUniqueRound == null) {
                var matcher = (Entitas.Matcher<StatusEntity>)Entitas.Matcher<StatusEntity>.AllOf(StatusComponentsLookup.GameTimeUniqueRound);
                matcher.componentNames = StatusComponentsLookup.componentNames;
                _matcherGameTimeUniqueRound = matcher;
            }

            return _matcherGameTimeUniqueRound;
        }
    }

    public static Entitas.IAllOfMatcher<StatusEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<StatusEntity>.AllOf(indices);
    }

    public static Entitas.IAllOfMatcher<StatusEntity> AllOf(params Entitas.IMatcher<StatusEntity>[] matchers) {
        return Entitas.Matcher<StatusEntity>.AllOf(matchers);
    }

    public static Entitas.IAnyOfMatcher<StatusEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<StatusEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<StatusEntity> AnyOf(params Entitas.IMatcher<StatusEntity>[] matchers) {
        return Entitas.Matcher<StatusEntity>.AnyOf(matchers);
    }
}
