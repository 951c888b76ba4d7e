/*
 * Loads a battle prefab for an entity, parents it under GameController, and registers whichever
 * view, rigidbody, collider, trigger and animator behaviours its root carries as components on the
 * entity. It then applies per-type setup: trap state, the third creep type's vision circle, cheese
 * pickup radius, and the character's axe range and round effect. LoadEffect attaches an effect
 * prefab to the entity's view transform and records it by name.
 */
using UnityEngine;
using Entitas;
using System.IO;
using Cactus;
using Framework.Utils;
using Framework;
using System.Collections.Generic;
using FishRun;
using ECS;

public class ViewService : Service, IViewService
{
    private DPlayerStruct _playerStruct;
    private StatusContext _status;

    public ViewService(Contexts contexts) : base(contexts)
    {
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        _status = contexts.status;
    }

    public void LoadAsset(Contexts contexts, GameEntity entity, string assetName)
    {
        GameObject go = null;
        // An asset name such as "NPC/Lang" becomes "Prefabs/NPC/Lang", and the object is named
        // "Lang".
        string path = "Prefabs/" + assetName;
		go = ResourcesMgr.GetBattlePrefab<GameObject>(path);
        if (go == null)
        {
            // A missing resource only logs an error, and the entity gets none of the components
            // below.
            Debug.LogErrorFormat("Resource:[{0}] is null!", path);
            return;
        }

        go.transform.parent = SingletonMono<GameController>.Instance.GetParent(entity);
        go.name = Path.GetFileName(assetName);

        IView view = go.GetComponent<IView>();
        if (view != null)
        {
            view.InitView(contexts, entity);
            // BindChild runs only for characters, after InitView.
            if (entity.isCharacter)
            {
                view.BindChild();
            }
            entity.AddView(view);
        }
        var rb = go.GetComponent<IRigidbody>();
        if (rb != null)
        {
            entity.AddRigidbody(rb);
        }
        var collider = go.GetComponent<ICollider>();
        if (collider != null)
        {
            collider.Init(contexts, entity);
            entity.AddCollider(collider);
        }
        var trigger = go.GetComponent<ITrigger>();
        if (trigger != null)
        {
            trigger.InitTrigger(contexts, entity);
            entity.AddTrigger(trigger);
        }
        var animator = go.GetComponent<IAnimator>();
        if (animator != null)
        {
            animator.Init(contexts, entity);
            animator.Bind();
            entity.AddAnimator(animator);
        }

        // Passes the trap status, whether targetId > 0 (CreateTrap starts at -1), and whether the
        // target is the local player's id.
        if (view is UTrap)
        {
            ((UTrap)view).SetTrapStatus(entity.trapStatus.value, entity.targetId.value > 0, contexts.game.hasLocalPlayer && contexts.game.localPlayer.value.playerId.value == entity.targetId.value);
        }

        if (entity.isCreep)
        {
            // The vision radius is vision plus round × change 821, capped at change 822. For
            // example, vision 5, step 0.5, cap 1 and round 3 give 1.5, which is capped to 1, so
            // the radius is 6.
            if (entity.level.value == 3)
            {
                float addRadio = ((float)_status.gameTimeUniqueRound.value) * DGameUtil.GetChange(821);
                if (addRadio > DGameUtil.GetChange(822))  addRadio = DGameUtil.GetChange(822); //最大限制
                float value = entity.creepStruct.value.vision + addRadio;
                go.GetComponentInChildren<TestCircle>().r = value;
            }
        }
        else if (entity.isCheese)
        {
            // The cheese's sphere collider radius comes from global config 401's param_0.
            go.GetComponent<SphereCollider>().radius =
                AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(401).param_0;
        }
        else if (view is CharacterView)
        {
            // Range = mana / maxEnergy × axeRange + axeFarLimit. Mana 50, max 100, axeRange 4 and
            // axeFarLimit 1 give 3. It uses mana at load time only.
            float axeRange = entity.mana.value / _playerStruct.maxEnergy * _playerStruct.axeRange + _playerStruct.axeFarLimit;
            float nearLimit = _playerStruct.axeNearLimit;
            float angle = _playerStruct.axeAngle;
            CharacterView charaterView = view as CharacterView;
            charaterView.SetAxeRange(axeRange, nearLimit, angle);
            charaterView.ShowAxeRange(entity.axe.value);
            // Only the local player's character notifies the UI. CreatePlayer is what sets the
            // owner read here.
            if (entity.owner.value.isLocal)
            {
                AppFacade.SendNotification("Battle_Show_Axe", entity.axe.value);
            }

            // Applies the current round's effect at load time, so a view loaded after a round
            // change still matches GameRoundSystem.
            if (_playerStruct.RoundEffect.Count > _status.gameTimeUniqueRound.value)
            {
                entity.ReplaceEffectName(_playerStruct.RoundEffect[_status.gameTimeUniqueRound.value]);
            }
        }
    }

    public void LoadModel(Contexts contexts, GameEntity entity, string modelName)
    {

    }

    public void LoadEffect(Contexts contexts, GameEntity entity, string effectName)
    {
        GameObject go = null;
        string path = "Prefabs/Effect/" + effectName;
        go = ResourcesMgr.GetBattlePrefab<GameObject>(path);
        if (go == null)
        {
            Debug.LogErrorFormat("Resource:[{0}] is null!", path);
            return;
        }
        // The entity must already have a View component, so LoadAsset has to have succeeded first.
        ObjectUtil.Attach(go.transform, entity.view.value.Transform);
        go.SetActive(true);
        if (entity.hasEffectContainer)
        {
            // An effect with the same name overwrites the stored GameObject. This method does not
            // destroy the earlier object.
            entity.effectContainer.effects[effectName] = go;
        }
        else
        {
            var dict = new Dictionary<string, GameObject>();
            dict.Add(effectName, go);
            entity.AddEffectContainer(dict);
        }
    }
}
