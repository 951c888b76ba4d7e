/*
 * Holds one instance of each battle service as a singleton. Every field is null until Init builds
 * the services from the shared Contexts, so Init must run before any service is used. BuffService
 * reaches PropertyService through this singleton when applying mana buffs.
 */
using UnityEngine;
using FishRun;

public class Services : Singleton<Services>
{
	public CreatorService CreatorService;
	public TimerService TimerService;
	public TimeService TimeService;
	public PropertyService PropertyService;
	public SpellService SpellService;
	public BuffService BuffService;
    public IViewService ViewService;
    public IPhysicsService PhysicsService;
    public Physics2DService Physics2DService;
    public ITriggerService TriggerService;

	public void Init(Contexts contexts)
	{
		CreatorService = new CreatorService(contexts);
		TimerService = new TimerService(contexts);
		TimeService = new TimeService(contexts);
		PropertyService = new PropertyService(contexts);

		SpellService = new SpellService(contexts);
		// Creating BuffService instantiates every BuffExecutor, and each one loads its config row,
		// so AppFacade's data table manager must be ready before Init.
		BuffService = new BuffService(contexts);

		ViewService = new ViewService(contexts);
		PhysicsService = new PhysicsService(contexts);
		Physics2DService = new Physics2DService(contexts);
        TriggerService = new TriggerService(contexts);
	}
}
