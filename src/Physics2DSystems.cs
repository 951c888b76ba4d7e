/// <summary>
/// Groups the 2D physics systems, which run in the order added; the trigger steps must run as
/// old-record expiry, then new data, then exit dispatch, so that contacts seen again are refreshed
/// before exits fire.
/// </summary>
public class Physics2DSystems : Feature
{
    public Physics2DSystems(Contexts contexts, Services services)
    {
        Add(new Physics2DCollideSystem(contexts, services));
        Add(new Physics2DCleanupSystem(contexts));
        Add(new InitTrigger2DSystem(contexts));
        Add(new Trigger2DCleanupSystem(contexts, services));
        Add(new Trigger2DProcessOldDataSystem(contexts));
        Add(new Trigger2DProcessNewDataSystem(contexts, services));
        Add(new Trigger2DProcessExitSystem(contexts, services));
    }
}
