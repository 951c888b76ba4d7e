/*
 * Records trigger enter and exit events on the detecting entity with id data.detectorId. It sets a
 * flag and appends the data to that entity's list, so several events can pile up before anything
 * reads them. Unknown detector ids are ignored, and stay events are dropped.
 */
using Entitas;

public class TriggerService : Service, ITriggerService
{
    public TriggerService(Contexts contexts) : base(contexts) { }

    public void TriggerEnter(TriggerData data)
    {
        var entity = _contexts.game.GetEntityWithId(data.detectorId);
        if(entity== null)
        {
            return;
        }
        entity.isTriggered = true;
        // The entity must already carry a TriggerEnter component with its list, since this method
        // only appends to it.
        entity.triggerEnter.value.Add(data);
    }

    public void TriggerStay(TriggerData data)
    {

    }

    public void TriggerExit(TriggerData data)
    {
        var entity = _contexts.game.GetEntityWithId(data.detectorId);
        if(entity == null)
        {
            return;
        }
        entity.isTriggerExited = true;
        // Same as enter: the TriggerExit list must already exist on the entity.
        entity.triggerExit.value.Add(data);
    }
}
