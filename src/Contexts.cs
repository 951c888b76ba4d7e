/// <summary>
/// Holds the game, phys and status contexts and a shared instance that is created on first read and
/// can be replaced or set to null, after which the next read builds a new one. The constructor
/// creates the three contexts and then, by reflection, invokes with no arguments every public
/// method marked PostConstructor. Here that is InitializeEntityIndices, which registers two primary
/// indices on the game context, keyed by the int values of Id and PlayerId components, under the
/// names held in Id and PlayerId. Reset resets all three contexts.
/// </summary>
public class Contexts : Entitas.IContexts {

    static Contexts _sharedInstance;

    public const string Id = "Id";
    public const string PlayerId = "PlayerId";
    public Contexts() : base() {
        game = new GameContext();

        phys = new PhysContext();

        status = new StatusContext();

        var postConstructors = System.Linq.Enumerable.Where(this.GetType().GetMethods(), method => System.Attribute.IsDefined(method, typeof(Entitas.CodeGeneration.Attributes.PostConstructorAttribute)));
        foreach(System.Reflection.MethodInfo method in postConstructors) {
            method.Invoke(this, null);
        }
    }

    public static Contexts sharedInstance {
        get {
            if(_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    public GameContext game { get; set; }
    public PhysContext phys { get; set; }
    public StatusContext status { get; set; }

    public Entitas.IContext[] allContexts {
        get {
            return new Entitas.IContext [] { game,phys,status};
        }
    }

    public void Reset() {
        var contexts = allContexts;
        for (int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }

    [Entitas.CodeGeneration.Attributes.PostConstructor]
    public void InitializeEntityIndices() {
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            Id,
            game.GetGroup(GameMatcher.Id),
            (e, c) => ((FishRun.IdComponent)c).value));
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            PlayerId,
            game.GetGroup(GameMatcher.PlayerId),
            (e, c) => ((FishRun.PlayerIdComponent)c).value));
    }
}
