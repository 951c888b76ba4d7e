/*
 * Gives GameEntity typed accessors over the index-based component storage of Entitas, one group
 * per component index it names in GameComponentsLookup. Valued components are built with
 * CreateComponent, filled in, then attached with AddComponent, which needs the index to be empty,
 * or with ReplaceComponent, which works whether the index is empty or not. Getters cast
 * GetComponent, so they need the matching has check first. Bool flag properties add or remove a
 * marker component, taking it from the context's component pool or else from one static instance.
 * Five listener components also get single-item helpers that edit the stored list in place and
 * then call Replace so a change event fires.
 */
using System.Collections.Generic;
using ECS;
using UnityEngine;
using Entitas;
using Config;
using Cactus;
using FishRun;

/// <summary>
/// Sealed entity type whose members all forward to the base Entity API. Component state lives in
/// the base's per-index storage. The only fields declared here are the static fallback instances
/// used by the flag properties.
/// </summary>
public sealed class GameEntity : Entitas.Entity {

    /// <summary>
    /// The flag's value is whether the AccelerateCD component is present. The getter is only
    /// HasComponent, and the setter adds or removes the component rather than storing a bool
    /// anywhere.
    /// </summary>
    public bool isAccelerateCD {
        get { return HasComponent(GameComponentsLookup.AccelerateCD); }
        set {
            // Comparing first turns repeated sets into no-ops. Setting true while the component is
            // present would make AddComponent throw, and setting false while it is absent would
            // make RemoveComponent throw. Neither case raises a change event.
            if (value != isAccelerateCD) {
                var index = GameComponentsLookup.AccelerateCD;
                if (value) {
                    // GetComponentPool returns the context's stack of spare AccelerateCD
                    // instances, and every entity of that context shares it. RemoveComponent
                    // pushes detached instances back onto this stack.
                    var componentPool = GetComponentPool(index);
                    // Trace: on the first true set the pool is empty, so Count 0 selects the
                    // static accelerateCDComponent. After isAccelerateCD = false, the base pushes
                    // that instance onto the pool. The next true set on any entity sees Count 1,
                    // pops it back to 0 and reuses the same object.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : accelerateCDComponent;

                    // Attaching raises the base component-added event, so groups that match on
                    // AccelerateCD pick the entity up at this point.
                    AddComponent(index, component);
                } else {
                    // Reached only when the component is present, because the outer comparison has
                    // already filtered out the absent case.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback instance for an empty pool. Being static readonly, it is one object per process and
    /// can sit on many entities at the same time, so any data placed on it would be seen by all of
    /// them.
    /// </summary>
    static readonly AccelerateCDComponent accelerateCDComponent = new AccelerateCDComponent();

    /// <summary>
    /// Independent of isAccelerateCD. Setting this flag reads and writes only the Accelerate index
    /// and leaves the cooldown marker untouched, so both flags, either one or neither can be
    /// present.
    /// </summary>
    public bool isAccelerate {
        get { return HasComponent(GameComponentsLookup.Accelerate); }
        set {
            if (value != isAccelerate) {
                var index = GameComponentsLookup.Accelerate;
                if (value) {
                    // Example: if two Accelerate instances were pushed by earlier removals, Count
                    // 2 pops one here and leaves one for the next entity. The static instance is
                    // used only once the stack is empty.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : accelerateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback for the Accelerate index. It is a separate object from
    /// accelerateCDComponent, and removals push it back onto the Accelerate pool, not the
    /// AccelerateCD one.
    /// </summary>
    static readonly AccelerateComponent accelerateComponent = new AccelerateComponent();

    /// <summary>
    /// The base GetComponent throws when AddMana is absent, so check hasAddMana first. The cast
    /// holds because the Add and Replace methods below put an AddManaComponent at this index.
    /// </summary>
    public AddManaComponent addMana { get { return (AddManaComponent)GetComponent(GameComponentsLookup.AddMana); } }
    public bool hasAddMana { get { return HasComponent(GameComponentsLookup.AddMana); } }

    /// <summary>
    /// Throws in the base AddComponent if AddMana is already attached, or if the entity has been
    /// destroyed. ReplaceAddMana covers both the present and absent cases.
    /// </summary>
    public void AddAddMana(float newValue) {
        var index = GameComponentsLookup.AddMana;
        // CreateComponent pops a pooled AddManaComponent when the stack is not empty and
        // constructs a new one otherwise. A popped instance still holds a previous owner's value
        // until the next line overwrites it.
        var component = CreateComponent<AddManaComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Trace: the entity holds AddMana 2.5. ReplaceAddMana(4f) builds a component carrying 4 and
    /// swaps it in, and the base pushes the 2.5 instance onto the pool. If AddMana was absent, the
    /// same call just adds it.
    /// </summary>
    public void ReplaceAddMana(float newValue) {
        var index = GameComponentsLookup.AddMana;
        var component = CreateComponent<AddManaComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if AddMana is not attached. The detached instance returns to the pool for a later
    /// CreateComponent.
    /// </summary>
    public void RemoveAddMana() {
        RemoveComponent(GameComponentsLookup.AddMana);
    }

    /// <summary>
    /// Angle is held as a raw float. Read it only after hasAngle, because the cast sits on a
    /// GetComponent call that throws for a missing index.
    /// </summary>
    public AngleComponent angle { get { return (AngleComponent)GetComponent(GameComponentsLookup.Angle); } }
    public bool hasAngle { get { return HasComponent(GameComponentsLookup.Angle); } }

    /// <summary>
    /// Stores the float as passed. Nothing here wraps or clamps it, so 370 stays 370 rather than
    /// becoming 10.
    /// </summary>
    public void AddAngle(float newValue) {
        var index = GameComponentsLookup.Angle;
        var component = CreateComponent<AngleComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No equality check guards Replace. Passing the value already stored still swaps in a new
    /// instance and raises the replaced event.
    /// </summary>
    public void ReplaceAngle(float newValue) {
        var index = GameComponentsLookup.Angle;
        var component = CreateComponent<AngleComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAngle() {
        RemoveComponent(GameComponentsLookup.Angle);
    }

    /// <summary>
    /// The getter's value is an AnimatorMotionType. The component exists only after AddAnimation or
    /// ReplaceAnimation, so callers test hasAnimation before reading.
    /// </summary>
    public AnimationComponent animation { get { return (AnimationComponent)GetComponent(GameComponentsLookup.Animation); } }
    public bool hasAnimation { get { return HasComponent(GameComponentsLookup.Animation); } }

    public void AddAnimation(AnimatorMotionType newValue) {
        var index = GameComponentsLookup.Animation;
        var component = CreateComponent<AnimationComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same AnimatorMotionType is not skipped. A new component instance is
    /// attached and listeners of the replaced event see a change even though the value did not
    /// differ.
    /// </summary>
    public void ReplaceAnimation(AnimatorMotionType newValue) {
        var index = GameComponentsLookup.Animation;
        var component = CreateComponent<AnimationComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimation() {
        RemoveComponent(GameComponentsLookup.Animation);
    }

    /// <summary>
    /// Holds the list of IAnimationListener objects that the single-item helpers below maintain.
    /// </summary>
    public AnimationListenerComponent animationListener { get { return (AnimationListenerComponent)GetComponent(GameComponentsLookup.AnimationListener); } }
    public bool hasAnimationListener { get { return HasComponent(GameComponentsLookup.AnimationListener); } }

    /// <summary>
    /// Whole-list form. It throws if the component already exists, whereas the single-item overload
    /// merges into an existing list. A bare null argument matches both overloads, so the call does
    /// not compile unless it is cast.
    /// </summary>
    public void AddAnimationListener(List<IAnimationListener> newValue) {
        var index = GameComponentsLookup.AnimationListener;
        var component = CreateComponent<AnimationListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnimationListener(List<IAnimationListener> newValue) {
        var index = GameComponentsLookup.AnimationListener;
        var component = CreateComponent<AnimationListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimationListener() {
        RemoveComponent(GameComponentsLookup.AnimationListener);
    }

    /// <summary>
    /// Single-listener overload. It reuses the stored list when present, otherwise starts a new
    /// one, and then calls Replace so the entity reports a change even when the list object is the
    /// same.
    /// </summary>
    public void AddAnimationListener(IAnimationListener value) {
        // Trace: with no component, a new empty list gets Add, Count becomes 1 and Replace
        // attaches it. A second call finds hasAnimationListener true and grows that same list to
        // 2.
        var list = hasAnimationListener ? animationListener.value : new List<IAnimationListener>();
        // List.Add does not reject duplicates, so adding one listener twice stores it twice.
        list.Add(value);
        ReplaceAnimationListener(list);
    }

    /// <summary>
    /// Needs the AnimationListener component. The getter throws before anything is removed if it is
    /// absent.
    /// </summary>
    public void RemoveAnimationListener(IAnimationListener value, bool removeComponentWhenEmpty = true) {
        var list = animationListener.value;
        // List.Remove drops the first match only. When the listener is not in the list it returns
        // false without error, and the component is still replaced or removed afterwards.
        list.Remove(value);
        // Trace: list [a], Remove(a) leaves Count 0. With the default true the component is
        // removed and hasAnimationListener turns false. With false an empty list stays attached,
        // and a later single add reuses it.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveAnimationListener();
        } else {
            ReplaceAnimationListener(list);
        }
    }

    /// <summary>
    /// Holds an IAnimator reference. hasAnimator only tells whether the component is attached, not
    /// whether the stored reference is non-null.
    /// </summary>
    public AnimatorComponent animator { get { return (AnimatorComponent)GetComponent(GameComponentsLookup.Animator); } }
    public bool hasAnimator { get { return HasComponent(GameComponentsLookup.Animator); } }

    public void AddAnimator(IAnimator newValue) {
        var index = GameComponentsLookup.Animator;
        var component = CreateComponent<AnimatorComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceAnimator(null) is accepted. hasAnimator stays true while animator.value is null, so
    /// readers that call into the animator need their own null test.
    /// </summary>
    public void ReplaceAnimator(IAnimator newValue) {
        var index = GameComponentsLookup.Animator;
        var component = CreateComponent<AnimatorComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimator() {
        RemoveComponent(GameComponentsLookup.Animator);
    }

    /// <summary>
    /// AOEAxe is a presence-only marker on its own index, separate from the valued Axe component
    /// further down, so setting one does not affect the other.
    /// </summary>
    public bool isAOEAxe {
        get { return HasComponent(GameComponentsLookup.AOEAxe); }
        set {
            if (value != isAOEAxe) {
                var index = GameComponentsLookup.AOEAxe;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Same pool-or-static choice as the other flags. Once an AOEAxe instance has
                    // been removed from any entity, the pool is non-empty and the static instance
                    // is skipped.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : aOEAxeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// One AOEAxe fallback object, shared by every entity that receives it while the pool is empty.
    /// </summary>
    static readonly AOEAxeComponent aOEAxeComponent = new AOEAxeComponent();

    /// <summary>
    /// Asset holds one string. The getter throws when absent, so code that may run before AddAsset
    /// checks hasAsset.
    /// </summary>
    public AssetComponent asset { get { return (AssetComponent)GetComponent(GameComponentsLookup.Asset); } }
    public bool hasAsset { get { return HasComponent(GameComponentsLookup.Asset); } }

    /// <summary>
    /// No validation: null and empty strings are stored as given, and hasAsset still becomes true.
    /// </summary>
    public void AddAsset(string newValue) {
        var index = GameComponentsLookup.Asset;
        var component = CreateComponent<AssetComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace keeps the entity in groups keyed on Asset. Remove followed by Add would instead
    /// raise a removed event and then an added event.
    /// </summary>
    public void ReplaceAsset(string newValue) {
        var index = GameComponentsLookup.Asset;
        var component = CreateComponent<AssetComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAsset() {
        RemoveComponent(GameComponentsLookup.Asset);
    }

    /// <summary>
    /// AttackCD marker. Only its presence is recorded; any duration must be kept in some other
    /// component, because this property sets no value.
    /// </summary>
    public bool isAttackCD {
        get { return HasComponent(GameComponentsLookup.AttackCD); }
        set {
            if (value != isAttackCD) {
                var index = GameComponentsLookup.AttackCD;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackCDComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AttackCD instance. It stays referenced by this static field even while attached, so
    /// removing it from an entity never discards it.
    /// </summary>
    static readonly AttackCDComponent attackCDComponent = new AttackCDComponent();

    /// <summary>
    /// AxeAttack marker on its own index, independent of the isAttackCD and isAOEAxe markers.
    /// </summary>
    public bool isAxeAttack {
        get { return HasComponent(GameComponentsLookup.AxeAttack); }
        set {
            if (value != isAxeAttack) {
                var index = GameComponentsLookup.AxeAttack;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : axeAttackComponent;

                    // Adds via the base, which raises the added event for the AxeAttack index.
                    // Watching groups see the entity once per false-to-true transition, because
                    // the outer check skips true-to-true sets.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly AxeAttackComponent axeAttackComponent = new AxeAttackComponent();

    /// <summary>
    /// Three-field component. The getter exposes maxDist, minDist and angle together, as one
    /// snapshot.
    /// </summary>
    public AxeAttackRangeComponent axeAttackRange { get { return (AxeAttackRangeComponent)GetComponent(GameComponentsLookup.AxeAttackRange); } }
    public bool hasAxeAttackRange { get { return HasComponent(GameComponentsLookup.AxeAttackRange); } }

    /// <summary>
    /// Parameter order is max before min: AddAxeAttackRange(5f, 1f, 90f) sets maxDist 5, minDist 1
    /// and angle 90. Nothing here checks that minDist is less than or equal to maxDist.
    /// </summary>
    public void AddAxeAttackRange(float newMaxDist, float newMinDist, float newAngle) {
        var index = GameComponentsLookup.AxeAttackRange;
        // All three fields are written before attaching because a pooled instance keeps stale
        // values. A field left unset here would carry over from the last entity that held it.
        var component = CreateComponent<AxeAttackRangeComponent>(index);
        component.maxDist = newMaxDist;
        component.minDist = newMinDist;
        component.angle = newAngle;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace takes all three values again. There is no form that updates one field and keeps the
    /// others, so pass the current maxDist and minDist to change only the angle.
    /// </summary>
    public void ReplaceAxeAttackRange(float newMaxDist, float newMinDist, float newAngle) {
        var index = GameComponentsLookup.AxeAttackRange;
        var component = CreateComponent<AxeAttackRangeComponent>(index);
        component.maxDist = newMaxDist;
        component.minDist = newMinDist;
        component.angle = newAngle;
        ReplaceComponent(index, component);
    }

    public void RemoveAxeAttackRange() {
        RemoveComponent(GameComponentsLookup.AxeAttackRange);
    }

    /// <summary>
    /// Axe is a valued component holding a bool, unlike the flag properties. hasAxe reports whether
    /// it is attached, and axe.value is the stored flag.
    /// </summary>
    public AxeComponent axe { get { return (AxeComponent)GetComponent(GameComponentsLookup.Axe); } }
    public bool hasAxe { get { return HasComponent(GameComponentsLookup.Axe); } }

    /// <summary>
    /// AddAxe(false) still attaches the component, so hasAxe is true while axe.value is false.
    /// Removing the component, not storing false, is what makes hasAxe false.
    /// </summary>
    public void AddAxe(bool newValue) {
        var index = GameComponentsLookup.Axe;
        var component = CreateComponent<AxeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAxe(bool newValue) {
        var index = GameComponentsLookup.Axe;
        var component = CreateComponent<AxeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAxe() {
        RemoveComponent(GameComponentsLookup.Axe);
    }

    /// <summary>
    /// Holds two int IDs and a float. The component keeps no entity references, only these numbers.
    /// </summary>
    public AxeDelayAttackComponent axeDelayAttack { get { return (AxeDelayAttackComponent)GetComponent(GameComponentsLookup.AxeDelayAttack); } }
    public bool hasAxeDelayAttack { get { return HasComponent(GameComponentsLookup.AxeDelayAttack); } }

    /// <summary>
    /// Argument order is owner, target, time: AddAxeDelayAttack(3, 7, 0.5f) sets ownerID 3,
    /// targetID 7 and time 0.5. Nothing checks that the IDs match existing entities.
    /// </summary>
    public void AddAxeDelayAttack(int newOwnerID, int newTargetID, float newTime) {
        var index = GameComponentsLookup.AxeDelayAttack;
        var component = CreateComponent<AxeDelayAttackComponent>(index);
        component.ownerID = newOwnerID;
        component.targetID = newTargetID;
        component.time = newTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace writes all three fields on a fresh or pooled instance. Changing only time still
    /// requires passing the current ownerID and targetID.
    /// </summary>
    public void ReplaceAxeDelayAttack(int newOwnerID, int newTargetID, float newTime) {
        var index = GameComponentsLookup.AxeDelayAttack;
        var component = CreateComponent<AxeDelayAttackComponent>(index);
        component.ownerID = newOwnerID;
        component.targetID = newTargetID;
        component.time = newTime;
        ReplaceComponent(index, component);
    }

    public void RemoveAxeDelayAttack() {
        RemoveComponent(GameComponentsLookup.AxeDelayAttack);
    }

    /// <summary>
    /// The BattleSetting value is read through this getter once AddBattleConfig has run. Without it
    /// GetComponent throws.
    /// </summary>
    public BattleConfigComponent battleConfig { get { return (BattleConfigComponent)GetComponent(GameComponentsLookup.BattleConfig); } }
    public bool hasBattleConfig { get { return HasComponent(GameComponentsLookup.BattleConfig); } }

    public void AddBattleConfig(BattleSetting newValue) {
        var index = GameComponentsLookup.BattleConfig;
        var component = CreateComponent<BattleConfigComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping in a new BattleSetting reference raises the replaced event even if the same
    /// reference is passed again.
    /// </summary>
    public void ReplaceBattleConfig(BattleSetting newValue) {
        var index = GameComponentsLookup.BattleConfig;
        var component = CreateComponent<BattleConfigComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBattleConfig() {
        RemoveComponent(GameComponentsLookup.BattleConfig);
    }

    /// <summary>
    /// Buff marker. It is separate from BuffType and BuffContainer, so an entity may have either of
    /// those without this flag and the reverse.
    /// </summary>
    public bool isBuff {
        get { return HasComponent(GameComponentsLookup.Buff); }
        set {
            if (value != isBuff) {
                var index = GameComponentsLookup.Buff;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : buffComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Static fallback Buff instance, attached whenever the Buff pool is empty at set time.
    /// </summary>
    static readonly BuffComponent buffComponent = new BuffComponent();

    /// <summary>
    /// Maps BuffType to GameEntity. Dictionary keys are unique, so a container holds at most one
    /// entity per BuffType.
    /// </summary>
    public BuffContainerComponent buffContainer { get { return (BuffContainerComponent)GetComponent(GameComponentsLookup.BuffContainer); } }
    public bool hasBuffContainer { get { return HasComponent(GameComponentsLookup.BuffContainer); } }

    /// <summary>
    /// Takes the dictionary as given. A null dictionary is accepted, and hasBuffContainer becomes
    /// true with a null value.
    /// </summary>
    public void AddBuffContainer(Dictionary<BuffType, GameEntity> newValue) {
        var index = GameComponentsLookup.BuffContainer;
        var component = CreateComponent<BuffContainerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a different dictionary detaches the old component. The old dictionary stays
    /// referenced by that pooled instance until CreateComponent hands the instance out again and
    /// overwrites its field.
    /// </summary>
    public void ReplaceBuffContainer(Dictionary<BuffType, GameEntity> newValue) {
        var index = GameComponentsLookup.BuffContainer;
        var component = CreateComponent<BuffContainerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBuffContainer() {
        RemoveComponent(GameComponentsLookup.BuffContainer);
    }

    /// <summary>
    /// BuffType names both the GameComponentsLookup index used here and the parameter type of the
    /// methods below; the getter returns the component wrapping the latter.
    /// </summary>
    public BuffTypeComponent buffType { get { return (BuffTypeComponent)GetComponent(GameComponentsLookup.BuffType); } }
    public bool hasBuffType { get { return HasComponent(GameComponentsLookup.BuffType); } }

    public void AddBuffType(BuffType newValue) {
        var index = GameComponentsLookup.BuffType;
        var component = CreateComponent<BuffTypeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the stored BuffType goes through Replace, so the entity is re-evaluated by groups
    /// matching BuffType without an intermediate removal.
    /// </summary>
    public void ReplaceBuffType(BuffType newValue) {
        var index = GameComponentsLookup.BuffType;
        var component = CreateComponent<BuffTypeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBuffType() {
        RemoveComponent(GameComponentsLookup.BuffType);
    }

    /// <summary>
    /// Holds a UnityEngine.Camera. A camera destroyed by Unity stays referenced but compares equal
    /// to null through Unity's == overload, so hasCamera can be true while camera.value == null.
    /// </summary>
    public CameraComponent camera { get { return (CameraComponent)GetComponent(GameComponentsLookup.Camera); } }
    public bool hasCamera { get { return HasComponent(GameComponentsLookup.Camera); } }

    /// <summary>
    /// The type is written out in full as UnityEngine.Camera, so the parameter resolves to Unity's
    /// Camera class.
    /// </summary>
    public void AddCamera(UnityEngine.Camera newValue) {
        var index = GameComponentsLookup.Camera;
        var component = CreateComponent<CameraComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCamera(UnityEngine.Camera newValue) {
        var index = GameComponentsLookup.Camera;
        var component = CreateComponent<CameraComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCamera() {
        RemoveComponent(GameComponentsLookup.Camera);
    }

    /// <summary>
    /// CameraSize stores one float. Nothing in this group applies it to the stored Camera.
    /// </summary>
    public CameraSizeComponent cameraSize { get { return (CameraSizeComponent)GetComponent(GameComponentsLookup.CameraSize); } }
    public bool hasCameraSize { get { return HasComponent(GameComponentsLookup.CameraSize); } }

    public void AddCameraSize(float newValue) {
        var index = GameComponentsLookup.CameraSize;
        var component = CreateComponent<CameraSizeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No range check: zero or negative sizes are stored as passed.
    /// </summary>
    public void ReplaceCameraSize(float newValue) {
        var index = GameComponentsLookup.CameraSize;
        var component = CreateComponent<CameraSizeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraSize() {
        RemoveComponent(GameComponentsLookup.CameraSize);
    }

    /// <summary>
    /// Character marker. Presence is its only content, so isCharacter = true carries no other data.
    /// </summary>
    public bool isCharacter {
        get { return HasComponent(GameComponentsLookup.Character); }
        set {
            if (value != isCharacter) {
                var index = GameComponentsLookup.Character;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : characterComponent;

                    // With the pool empty, characterComponent is attached. Several entities can
                    // then hold that one object at the same time.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly CharacterComponent characterComponent = new CharacterComponent();

    /// <summary>
    /// Cheese marker on its own index, independent of the CheeseRespawn marker below.
    /// </summary>
    public bool isCheese {
        get { return HasComponent(GameComponentsLookup.Cheese); }
        set {
            if (value != isCheese) {
                var index = GameComponentsLookup.Cheese;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cheeseComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly CheeseComponent cheeseComponent = new CheeseComponent();

    /// <summary>
    /// CheeseRespawn is a separate index from Cheese, so an entity can carry both markers, either
    /// one or neither.
    /// </summary>
    public bool isCheeseRespawn {
        get { return HasComponent(GameComponentsLookup.CheeseRespawn); }
        set {
            if (value != isCheeseRespawn) {
                var index = GameComponentsLookup.CheeseRespawn;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cheeseRespawnComponent;

                    // Adding raises the added event for CheeseRespawn only. Cheese-matching groups
                    // are unaffected.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly CheeseRespawnComponent cheeseRespawnComponent = new CheeseRespawnComponent();

    /// <summary>
    /// Holds an ICollider. hasCollider is about the component, not about whether value is non-null.
    /// </summary>
    public ColliderComponent collider { get { return (ColliderComponent)GetComponent(GameComponentsLookup.Collider); } }
    public bool hasCollider { get { return HasComponent(GameComponentsLookup.Collider); } }

    public void AddCollider(ICollider newValue) {
        var index = GameComponentsLookup.Collider;
        var component = CreateComponent<ColliderComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing null keeps the component attached with a null collider.
    /// </summary>
    public void ReplaceCollider(ICollider newValue) {
        var index = GameComponentsLookup.Collider;
        var component = CreateComponent<ColliderComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCollider() {
        RemoveComponent(GameComponentsLookup.Collider);
    }

    /// <summary>
    /// ConterCurrentDir is the component class name as used here, with no Component suffix. The
    /// getter casts to it in the same way as the other accessors.
    /// </summary>
    public ConterCurrentDir conterCurrentDir { get { return (ConterCurrentDir)GetComponent(GameComponentsLookup.ConterCurrentDir); } }
    public bool hasConterCurrentDir { get { return HasComponent(GameComponentsLookup.ConterCurrentDir); } }

    /// <summary>
    /// Vector3 is a struct, so the direction is copied into the component. Later changes to the
    /// caller's variable do not move the stored value; call Replace instead.
    /// </summary>
    public void AddConterCurrentDir(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.ConterCurrentDir;
        var component = CreateComponent<ConterCurrentDir>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Nothing normalises the vector: passing (3,4,0) stores a vector of length 5.
    /// </summary>
    public void ReplaceConterCurrentDir(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.ConterCurrentDir;
        var component = CreateComponent<ConterCurrentDir>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveConterCurrentDir() {
        RemoveComponent(GameComponentsLookup.ConterCurrentDir);
    }

    /// <summary>
    /// ConterDir is a separate index from ConterCurrentDir. The two Vector3 values are stored and
    /// replaced independently.
    /// </summary>
    public ConterDir conterDir { get { return (ConterDir)GetComponent(GameComponentsLookup.ConterDir); } }
    public bool hasConterDir { get { return HasComponent(GameComponentsLookup.ConterDir); } }

    public void AddConterDir(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.ConterDir;
        var component = CreateComponent<ConterDir>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A direction change must go through here for groups watching ConterDir to notice, because the
    /// Vector3 inside the component is a copy.
    /// </summary>
    public void ReplaceConterDir(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.ConterDir;
        var component = CreateComponent<ConterDir>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveConterDir() {
        RemoveComponent(GameComponentsLookup.ConterDir);
    }

    /// <summary>
    /// ConterID holds an int. Zero and negative numbers are stored as given.
    /// </summary>
    public ConterIDComponent conterID { get { return (ConterIDComponent)GetComponent(GameComponentsLookup.ConterID); } }
    public bool hasConterID { get { return HasComponent(GameComponentsLookup.ConterID); } }

    public void AddConterID(int newValue) {
        var index = GameComponentsLookup.ConterID;
        var component = CreateComponent<ConterIDComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceConterID(int newValue) {
        var index = GameComponentsLookup.ConterID;
        var component = CreateComponent<ConterIDComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveConterID() {
        RemoveComponent(GameComponentsLookup.ConterID);
    }

    /// <summary>
    /// ConterMana holds a float that is separate from the Mana and AddMana components.
    /// </summary>
    public ConterManaComponent conterMana { get { return (ConterManaComponent)GetComponent(GameComponentsLookup.ConterMana); } }
    public bool hasConterMana { get { return HasComponent(GameComponentsLookup.ConterMana); } }

    public void AddConterMana(float newValue) {
        var index = GameComponentsLookup.ConterMana;
        var component = CreateComponent<ConterManaComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No clamping: ReplaceConterMana(-1f) stores -1.
    /// </summary>
    public void ReplaceConterMana(float newValue) {
        var index = GameComponentsLookup.ConterMana;
        var component = CreateComponent<ConterManaComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveConterMana() {
        RemoveComponent(GameComponentsLookup.ConterMana);
    }

    /// <summary>
    /// Holds a reference to another GameEntity. Nothing here retains it or checks that it is still
    /// enabled, so the reference can outlive that entity's use.
    /// </summary>
    public ControlledCharacterComponent controlledCharacter { get { return (ControlledCharacterComponent)GetComponent(GameComponentsLookup.ControlledCharacter); } }
    public bool hasControlledCharacter { get { return HasComponent(GameComponentsLookup.ControlledCharacter); } }

    /// <summary>
    /// Passing this entity itself is accepted, as is null.
    /// </summary>
    public void AddControlledCharacter(GameEntity newValue) {
        var index = GameComponentsLookup.ControlledCharacter;
        var component = CreateComponent<ControlledCharacterComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceControlledCharacter(GameEntity newValue) {
        var index = GameComponentsLookup.ControlledCharacter;
        var component = CreateComponent<ControlledCharacterComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveControlledCharacter() {
        RemoveComponent(GameComponentsLookup.ControlledCharacter);
    }

    /// <summary>
    /// CreepAI wraps a CreepAIParam. The getter throws until AddCreepAI has run.
    /// </summary>
    public CreepAIComponent creepAI { get { return (CreepAIComponent)GetComponent(GameComponentsLookup.CreepAI); } }
    public bool hasCreepAI { get { return HasComponent(GameComponentsLookup.CreepAI); } }

    public void AddCreepAI(CreepAIParam newValue) {
        var index = GameComponentsLookup.CreepAI;
        var component = CreateComponent<CreepAIComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the CreepAIParam raises the replaced event, letting groups on CreepAI see the
    /// change in one step.
    /// </summary>
    public void ReplaceCreepAI(CreepAIParam newValue) {
        var index = GameComponentsLookup.CreepAI;
        var component = CreateComponent<CreepAIComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCreepAI() {
        RemoveComponent(GameComponentsLookup.CreepAI);
    }

    /// <summary>
    /// Creep marker. It shares no state with CreepAI, CreepStatus or CreepStruct, so those may be
    /// present without it.
    /// </summary>
    public bool isCreep {
        get { return HasComponent(GameComponentsLookup.Creep); }
        set {
            if (value != isCreep) {
                var index = GameComponentsLookup.Creep;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : creepComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly CreepComponent creepComponent = new CreepComponent();

    /// <summary>
    /// CreepRespawn marker on its own index, toggled independently of isCreep.
    /// </summary>
    public bool isCreepRespawn {
        get { return HasComponent(GameComponentsLookup.CreepRespawn); }
        set {
            if (value != isCreepRespawn) {
                var index = GameComponentsLookup.CreepRespawn;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : creepRespawnComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly CreepRespawnComponent creepRespawnComponent = new CreepRespawnComponent();

    /// <summary>
    /// Holds a CreepStatus value. Use hasCreepStatus before reading, because the component is only
    /// present after Add or Replace.
    /// </summary>
    public CreepStatusComponent creepStatus { get { return (CreepStatusComponent)GetComponent(GameComponentsLookup.CreepStatus); } }
    public bool hasCreepStatus { get { return HasComponent(GameComponentsLookup.CreepStatus); } }

    public void AddCreepStatus(CreepStatus newValue) {
        var index = GameComponentsLookup.CreepStatus;
        var component = CreateComponent<CreepStatusComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Switching status through Replace avoids a removed event; groups keyed on CreepStatus see a
    /// replacement instead.
    /// </summary>
    public void ReplaceCreepStatus(CreepStatus newValue) {
        var index = GameComponentsLookup.CreepStatus;
        var component = CreateComponent<CreepStatusComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCreepStatus() {
        RemoveComponent(GameComponentsLookup.CreepStatus);
    }

    /// <summary>
    /// The component's type name says CreepStruct, but the value it holds is an NpcStruct.
    /// </summary>
    public CreepStructComponent creepStruct { get { return (CreepStructComponent)GetComponent(GameComponentsLookup.CreepStruct); } }
    public bool hasCreepStruct { get { return HasComponent(GameComponentsLookup.CreepStruct); } }

    public void AddCreepStruct(NpcStruct newValue) {
        var index = GameComponentsLookup.CreepStruct;
        var component = CreateComponent<CreepStructComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A new NpcStruct goes onto a fresh or pooled instance before the swap. Nothing compares it
    /// with the value already stored.
    /// </summary>
    public void ReplaceCreepStruct(NpcStruct newValue) {
        var index = GameComponentsLookup.CreepStruct;
        var component = CreateComponent<CreepStructComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCreepStruct() {
        RemoveComponent(GameComponentsLookup.CreepStruct);
    }

    /// <summary>
    /// Dead marker. Setting it only attaches the component; any follow-up effect happens in code
    /// that reacts to it elsewhere.
    /// </summary>
    public bool isDead {
        get { return HasComponent(GameComponentsLookup.Dead); }
        set {
            if (value != isDead) {
                var index = GameComponentsLookup.Dead;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : deadComponent;

                    // The first isDead = true on an entity raises the added event. A second true
                    // set does nothing because the outer comparison stops it.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly DeadComponent deadComponent = new DeadComponent();

    /// <summary>
    /// DelayToClear holds one float. Zero and negative numbers are not rejected.
    /// </summary>
    public DelayToClearComponent delayToClear { get { return (DelayToClearComponent)GetComponent(GameComponentsLookup.DelayToClear); } }
    public bool hasDelayToClear { get { return HasComponent(GameComponentsLookup.DelayToClear); } }

    public void AddDelayToClear(float newValue) {
        var index = GameComponentsLookup.DelayToClear;
        var component = CreateComponent<DelayToClearComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace overwrites the float on a new or pooled instance. Repeated calls do not accumulate,
    /// so ReplaceDelayToClear(2f) then ReplaceDelayToClear(1f) leaves 1.
    /// </summary>
    public void ReplaceDelayToClear(float newValue) {
        var index = GameComponentsLookup.DelayToClear;
        var component = CreateComponent<DelayToClearComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDelayToClear() {
        RemoveComponent(GameComponentsLookup.DelayToClear);
    }

    /// <summary>
    /// Destroyed marker. It is a component like the others, so setting it leaves the entity enabled
    /// and its other components in place.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(GameComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                var index = GameComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    // The instance attached here may be the shared destroyedComponent, which stays
                    // alive through the static field after removal.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();

    /// <summary>
    /// List of IDestroyedListener objects, kept up to date by the single-item helpers below.
    /// </summary>
    public DestroyedListenerComponent destroyedListener { get { return (DestroyedListenerComponent)GetComponent(GameComponentsLookup.DestroyedListener); } }
    public bool hasDestroyedListener { get { return HasComponent(GameComponentsLookup.DestroyedListener); } }

    /// <summary>
    /// Throws if DestroyedListener already exists. To append to an existing list, use the
    /// single-item overload.
    /// </summary>
    public void AddDestroyedListener(List<IDestroyedListener> newValue) {
        var index = GameComponentsLookup.DestroyedListener;
        var component = CreateComponent<DestroyedListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDestroyedListener(List<IDestroyedListener> newValue) {
        var index = GameComponentsLookup.DestroyedListener;
        var component = CreateComponent<DestroyedListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDestroyedListener() {
        RemoveComponent(GameComponentsLookup.DestroyedListener);
    }

    /// <summary>
    /// Creates the list on first use. A later call finds hasDestroyedListener true and appends to
    /// the stored list before calling Replace.
    /// </summary>
    public void AddDestroyedListener(IDestroyedListener value) {
        var list = hasDestroyedListener ? destroyedListener.value : new List<IDestroyedListener>();
        list.Add(value);
        ReplaceDestroyedListener(list);
    }

    /// <summary>
    /// The getter throws when no DestroyedListener component exists, so calling this on an entity
    /// that never had a listener fails before Remove runs.
    /// </summary>
    public void RemoveDestroyedListener(IDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var list = destroyedListener.value;
        list.Remove(value);
        // Trace: list [a, b], remove a gives Count 1 and Replace keeps the component. Remove b
        // gives Count 0 and, with the default true, the component is removed.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveDestroyedListener();
        } else {
            ReplaceDestroyedListener(list);
        }
    }

    /// <summary>
    /// Duration holds one float, stored as passed.
    /// </summary>
    public DurationComponent duration { get { return (DurationComponent)GetComponent(GameComponentsLookup.Duration); } }
    public bool hasDuration { get { return HasComponent(GameComponentsLookup.Duration); } }

    public void AddDuration(float newValue) {
        var index = GameComponentsLookup.Duration;
        var component = CreateComponent<DurationComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace does not add to the old value: ReplaceDuration(3f) on an entity holding 5 leaves 3.
    /// </summary>
    public void ReplaceDuration(float newValue) {
        var index = GameComponentsLookup.Duration;
        var component = CreateComponent<DurationComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDuration() {
        RemoveComponent(GameComponentsLookup.Duration);
    }

    /// <summary>
    /// Maps string names to GameObjects. The field is effects, not value, and dictionary keys allow
    /// at most one GameObject per name.
    /// </summary>
    public EffectContainerComponent effectContainer { get { return (EffectContainerComponent)GetComponent(GameComponentsLookup.EffectContainer); } }
    public bool hasEffectContainer { get { return HasComponent(GameComponentsLookup.EffectContainer); } }

    /// <summary>
    /// A null dictionary is accepted and leaves hasEffectContainer true.
    /// </summary>
    public void AddEffectContainer(Dictionary<string, UnityEngine.GameObject> newEffects) {
        var index = GameComponentsLookup.EffectContainer;
        var component = CreateComponent<EffectContainerComponent>(index);
        component.effects = newEffects;
        AddComponent(index, component);
    }

    /// <summary>
    /// A GameObject destroyed by Unity can remain in the dictionary and compares equal to null
    /// through Unity's == overload, so replacing the dictionary does not check its entries.
    /// </summary>
    public void ReplaceEffectContainer(Dictionary<string, UnityEngine.GameObject> newEffects) {
        var index = GameComponentsLookup.EffectContainer;
        var component = CreateComponent<EffectContainerComponent>(index);
        component.effects = newEffects;
        ReplaceComponent(index, component);
    }

    public void RemoveEffectContainer() {
        RemoveComponent(GameComponentsLookup.EffectContainer);
    }

    /// <summary>
    /// EffectName holds one string, separate from the keys of EffectContainer.
    /// </summary>
    public EffectNameComponent effectName { get { return (EffectNameComponent)GetComponent(GameComponentsLookup.EffectName); } }
    public bool hasEffectName { get { return HasComponent(GameComponentsLookup.EffectName); } }

    public void AddEffectName(string newValue) {
        var index = GameComponentsLookup.EffectName;
        var component = CreateComponent<EffectNameComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Null and empty names are stored without checks.
    /// </summary>
    public void ReplaceEffectName(string newValue) {
        var index = GameComponentsLookup.EffectName;
        var component = CreateComponent<EffectNameComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEffectName() {
        RemoveComponent(GameComponentsLookup.EffectName);
    }

    /// <summary>
    /// EffectRemoveByName holds a string on its own index, separate from EffectName, so both can be
    /// present with different text.
    /// </summary>
    public EffectRemoveByNameComponent effectRemoveByName { get { return (EffectRemoveByNameComponent)GetComponent(GameComponentsLookup.EffectRemoveByName); } }
    public bool hasEffectRemoveByName { get { return HasComponent(GameComponentsLookup.EffectRemoveByName); } }

    public void AddEffectRemoveByName(string newValue) {
        var index = GameComponentsLookup.EffectRemoveByName;
        var component = CreateComponent<EffectRemoveByNameComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same string still raises the replaced event.
    /// </summary>
    public void ReplaceEffectRemoveByName(string newValue) {
        var index = GameComponentsLookup.EffectRemoveByName;
        var component = CreateComponent<EffectRemoveByNameComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEffectRemoveByName() {
        RemoveComponent(GameComponentsLookup.EffectRemoveByName);
    }

    /// <summary>
    /// EffectTimer marker. The property carries no time value; timing data lives in other
    /// components.
    /// </summary>
    public bool isEffectTimer {
        get { return HasComponent(GameComponentsLookup.EffectTimer); }
        set {
            if (value != isEffectTimer) {
                var index = GameComponentsLookup.EffectTimer;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : effectTimerComponent;

                    // With the pool empty this attaches effectTimerComponent, the single static
                    // instance for this index.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly EffectTimerComponent effectTimerComponent = new EffectTimerComponent();

    /// <summary>
    /// Expired marker on its own index. It is set and cleared like the other flags and changes no
    /// other component.
    /// </summary>
    public bool isExpired {
        get { return HasComponent(GameComponentsLookup.Expired); }
        set {
            if (value != isExpired) {
                var index = GameComponentsLookup.Expired;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : expiredComponent;

                    // Raises the added event for Expired on the false-to-true transition only.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly ExpiredComponent expiredComponent = new ExpiredComponent();

    /// <summary>
    /// Facing holds a Vector2, unlike Position and MoveDir, which hold Vector3.
    /// </summary>
    public FacingComponent facing { get { return (FacingComponent)GetComponent(GameComponentsLookup.Facing); } }
    public bool hasFacing { get { return HasComponent(GameComponentsLookup.Facing); } }

    /// <summary>
    /// The Vector2 is copied in, and nothing normalises it: (0,2) is stored with length 2.
    /// </summary>
    public void AddFacing(UnityEngine.Vector2 newValue) {
        var index = GameComponentsLookup.Facing;
        var component = CreateComponent<FacingComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFacing(UnityEngine.Vector2 newValue) {
        var index = GameComponentsLookup.Facing;
        var component = CreateComponent<FacingComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFacing() {
        RemoveComponent(GameComponentsLookup.Facing);
    }

    /// <summary>
    /// Firebrand marker on its own index.
    /// </summary>
    public bool isFirebrand {
        get { return HasComponent(GameComponentsLookup.Firebrand); }
        set {
            if (value != isFirebrand) {
                var index = GameComponentsLookup.Firebrand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : firebrandComponent;

                    // Attaching here fires the added event once; setting true again does nothing
                    // while the component stays present.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly FirebrandComponent firebrandComponent = new FirebrandComponent();

    /// <summary>
    /// God marker. It is a presence flag like the others, and this class applies no other effect
    /// for it.
    /// </summary>
    public bool isGod {
        get { return HasComponent(GameComponentsLookup.God); }
        set {
            if (value != isGod) {
                var index = GameComponentsLookup.God;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : godComponent;

                    // A popped pool instance and the static godComponent are interchangeable here,
                    // since the flag only records presence.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly GodComponent godComponent = new GodComponent();

    /// <summary>
    /// HitData2D holds a Collision2DData, on a separate index from HitData, which holds
    /// CollisionData.
    /// </summary>
    public HitData2DComponent hitData2D { get { return (HitData2DComponent)GetComponent(GameComponentsLookup.HitData2D); } }
    public bool hasHitData2D { get { return HasComponent(GameComponentsLookup.HitData2D); } }

    public void AddHitData2D(Collision2DData newValue) {
        var index = GameComponentsLookup.HitData2D;
        var component = CreateComponent<HitData2DComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace puts a new Collision2DData in place, and the detached instance goes to the pool
    /// still holding the old data until it is reused.
    /// </summary>
    public void ReplaceHitData2D(Collision2DData newValue) {
        var index = GameComponentsLookup.HitData2D;
        var component = CreateComponent<HitData2DComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHitData2D() {
        RemoveComponent(GameComponentsLookup.HitData2D);
    }

    /// <summary>
    /// HitData holds a CollisionData. It is independent of HitData2D, so an entity can carry both.
    /// </summary>
    public HitDataComponent hitData { get { return (HitDataComponent)GetComponent(GameComponentsLookup.HitData); } }
    public bool hasHitData { get { return HasComponent(GameComponentsLookup.HitData); } }

    public void AddHitData(CollisionData newValue) {
        var index = GameComponentsLookup.HitData;
        var component = CreateComponent<HitDataComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No comparison against the stored CollisionData; every call raises the replaced event.
    /// </summary>
    public void ReplaceHitData(CollisionData newValue) {
        var index = GameComponentsLookup.HitData;
        var component = CreateComponent<HitDataComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHitData() {
        RemoveComponent(GameComponentsLookup.HitData);
    }

    /// <summary>
    /// HitDir holds a Vector2 copied in as given.
    /// </summary>
    public HitDirComponent hitDir { get { return (HitDirComponent)GetComponent(GameComponentsLookup.HitDir); } }
    public bool hasHitDir { get { return HasComponent(GameComponentsLookup.HitDir); } }

    /// <summary>
    /// Nothing normalises the direction, so a zero vector is stored as zero.
    /// </summary>
    public void AddHitDir(UnityEngine.Vector2 newValue) {
        var index = GameComponentsLookup.HitDir;
        var component = CreateComponent<HitDirComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHitDir(UnityEngine.Vector2 newValue) {
        var index = GameComponentsLookup.HitDir;
        var component = CreateComponent<HitDirComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHitDir() {
        RemoveComponent(GameComponentsLookup.HitDir);
    }

    /// <summary>
    /// Holds a List&lt;GameEntity&gt;. Nothing here prevents the same entity appearing twice.
    /// </summary>
    public HitRecordsComponent hitRecords { get { return (HitRecordsComponent)GetComponent(GameComponentsLookup.HitRecords); } }
    public bool hasHitRecords { get { return HasComponent(GameComponentsLookup.HitRecords); } }

    /// <summary>
    /// The list is attached as passed. There is no single-entity helper for this component, so
    /// callers add to the list themselves.
    /// </summary>
    public void AddHitRecords(List<GameEntity> newValue) {
        var index = GameComponentsLookup.HitRecords;
        var component = CreateComponent<HitRecordsComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adding entries to the stored list without calling Replace changes the contents but raises no
    /// event.
    /// </summary>
    public void ReplaceHitRecords(List<GameEntity> newValue) {
        var index = GameComponentsLookup.HitRecords;
        var component = CreateComponent<HitRecordsComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHitRecords() {
        RemoveComponent(GameComponentsLookup.HitRecords);
    }

    /// <summary>
    /// Id holds an int. Nothing here checks that it is unique among entities.
    /// </summary>
    public IdComponent id { get { return (IdComponent)GetComponent(GameComponentsLookup.Id); } }
    public bool hasId { get { return HasComponent(GameComponentsLookup.Id); } }

    public void AddId(int newValue) {
        var index = GameComponentsLookup.Id;
        var component = CreateComponent<IdComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the int goes through the replaced event, so groups on Id stay consistent without a
    /// remove and re-add.
    /// </summary>
    public void ReplaceId(int newValue) {
        var index = GameComponentsLookup.Id;
        var component = CreateComponent<IdComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveId() {
        RemoveComponent(GameComponentsLookup.Id);
    }

    /// <summary>
    /// Item marker, independent of ItemConfig and ItemType, which carry the data.
    /// </summary>
    public bool isItem {
        get { return HasComponent(GameComponentsLookup.Item); }
        set {
            if (value != isItem) {
                var index = GameComponentsLookup.Item;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : itemComponent;

                    // The shared itemComponent is attached when the pool is empty.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly ItemComponent itemComponent = new ItemComponent();

    /// <summary>
    /// ItemConfig wraps an ItemStruct value. The getter throws until AddItemConfig has run.
    /// </summary>
    public ItemConfigComponent itemConfig { get { return (ItemConfigComponent)GetComponent(GameComponentsLookup.ItemConfig); } }
    public bool hasItemConfig { get { return HasComponent(GameComponentsLookup.ItemConfig); } }

    public void AddItemConfig(ItemStruct newValue) {
        var index = GameComponentsLookup.ItemConfig;
        var component = CreateComponent<ItemConfigComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the ItemStruct in one step, with no intermediate removal.
    /// </summary>
    public void ReplaceItemConfig(ItemStruct newValue) {
        var index = GameComponentsLookup.ItemConfig;
        var component = CreateComponent<ItemConfigComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveItemConfig() {
        RemoveComponent(GameComponentsLookup.ItemConfig);
    }

    /// <summary>
    /// ItemFlash marker on its own index.
    /// </summary>
    public bool isItemFlash {
        get { return HasComponent(GameComponentsLookup.ItemFlash); }
        set {
            if (value != isItemFlash) {
                var index = GameComponentsLookup.ItemFlash;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : itemFlashComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly ItemFlashComponent itemFlashComponent = new ItemFlashComponent();

    /// <summary>
    /// ItemLife marker, separate from ItemFlash and ItemRespawn, so the three can be combined
    /// freely.
    /// </summary>
    public bool isItemLife {
        get { return HasComponent(GameComponentsLookup.ItemLife); }
        set {
            if (value != isItemLife) {
                var index = GameComponentsLookup.ItemLife;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : itemLifeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly ItemLifeComponent itemLifeComponent = new ItemLifeComponent();

    /// <summary>
    /// ItemRespawn marker. Setting it leaves isItem unchanged.
    /// </summary>
    public bool isItemRespawn {
        get { return HasComponent(GameComponentsLookup.ItemRespawn); }
        set {
            if (value != isItemRespawn) {
                var index = GameComponentsLookup.ItemRespawn;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : itemRespawnComponent;

                    // Raises the added event for ItemRespawn when it goes from absent to present.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly ItemRespawnComponent itemRespawnComponent = new ItemRespawnComponent();

    /// <summary>
    /// ItemType holds an ItemType value; the index and the parameter type share the name.
    /// </summary>
    public ItemTypeComponent itemType { get { return (ItemTypeComponent)GetComponent(GameComponentsLookup.ItemType); } }
    public bool hasItemType { get { return HasComponent(GameComponentsLookup.ItemType); } }

    public void AddItemType(ItemType newValue) {
        var index = GameComponentsLookup.ItemType;
        var component = CreateComponent<ItemTypeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the type through Replace keeps the entity in ItemType groups without a removal
    /// step.
    /// </summary>
    public void ReplaceItemType(ItemType newValue) {
        var index = GameComponentsLookup.ItemType;
        var component = CreateComponent<ItemTypeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveItemType() {
        RemoveComponent(GameComponentsLookup.ItemType);
    }

    /// <summary>
    /// Layer holds an EnumLayer value.
    /// </summary>
    public LayerComponent layer { get { return (LayerComponent)GetComponent(GameComponentsLookup.Layer); } }
    public bool hasLayer { get { return HasComponent(GameComponentsLookup.Layer); } }

    public void AddLayer(EnumLayer newValue) {
        var index = GameComponentsLookup.Layer;
        var component = CreateComponent<LayerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace writes the new EnumLayer and raises the replaced event.
    /// </summary>
    public void ReplaceLayer(EnumLayer newValue) {
        var index = GameComponentsLookup.Layer;
        var component = CreateComponent<LayerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLayer() {
        RemoveComponent(GameComponentsLookup.Layer);
    }

    /// <summary>
    /// List of ILayerListener objects managed by the helpers below.
    /// </summary>
    public LayerListenerComponent layerListener { get { return (LayerListenerComponent)GetComponent(GameComponentsLookup.LayerListener); } }
    public bool hasLayerListener { get { return HasComponent(GameComponentsLookup.LayerListener); } }

    /// <summary>
    /// Throws when the component is present. The single-item overload merges instead.
    /// </summary>
    public void AddLayerListener(List<ILayerListener> newValue) {
        var index = GameComponentsLookup.LayerListener;
        var component = CreateComponent<LayerListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLayerListener(List<ILayerListener> newValue) {
        var index = GameComponentsLookup.LayerListener;
        var component = CreateComponent<LayerListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLayerListener() {
        RemoveComponent(GameComponentsLookup.LayerListener);
    }

    /// <summary>
    /// The first call builds a list with one entry. Later calls grow the same stored list and then
    /// replace the component to signal the change.
    /// </summary>
    public void AddLayerListener(ILayerListener value) {
        var list = hasLayerListener ? layerListener.value : new List<ILayerListener>();
        list.Add(value);
        ReplaceLayerListener(list);
    }

    /// <summary>
    /// Throws through the getter if LayerListener is absent.
    /// </summary>
    public void RemoveLayerListener(ILayerListener value, bool removeComponentWhenEmpty = true) {
        var list = layerListener.value;
        list.Remove(value);
        // Passing removeComponentWhenEmpty false keeps an empty list attached, so hasLayerListener
        // stays true with Count 0.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveLayerListener();
        } else {
            ReplaceLayerListener(list);
        }
    }

    /// <summary>
    /// Level holds an int. No upper or lower bound is applied here.
    /// </summary>
    public LevelComponent level { get { return (LevelComponent)GetComponent(GameComponentsLookup.Level); } }
    public bool hasLevel { get { return HasComponent(GameComponentsLookup.Level); } }

    public void AddLevel(int newValue) {
        var index = GameComponentsLookup.Level;
        var component = CreateComponent<LevelComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceLevel(3) stores 3 regardless of the previous level; nothing increments.
    /// </summary>
    public void ReplaceLevel(int newValue) {
        var index = GameComponentsLookup.Level;
        var component = CreateComponent<LevelComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevel() {
        RemoveComponent(GameComponentsLookup.Level);
    }

    /// <summary>
    /// Local marker, separate from the LocalPlayer component, which holds an entity reference.
    /// </summary>
    public bool isLocal {
        get { return HasComponent(GameComponentsLookup.Local); }
        set {
            if (value != isLocal) {
                var index = GameComponentsLookup.Local;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : localComponent;

                    // Adds via the base; the static localComponent is used if no pooled instance
                    // is left.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly LocalComponent localComponent = new LocalComponent();

    /// <summary>
    /// Holds a GameEntity reference. hasLocalPlayer tells only that the component is attached.
    /// </summary>
    public LocalPlayerComponent localPlayer { get { return (LocalPlayerComponent)GetComponent(GameComponentsLookup.LocalPlayer); } }
    public bool hasLocalPlayer { get { return HasComponent(GameComponentsLookup.LocalPlayer); } }

    /// <summary>
    /// Null or this entity itself is accepted as the value.
    /// </summary>
    public void AddLocalPlayer(GameEntity newValue) {
        var index = GameComponentsLookup.LocalPlayer;
        var component = CreateComponent<LocalPlayerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLocalPlayer(GameEntity newValue) {
        var index = GameComponentsLookup.LocalPlayer;
        var component = CreateComponent<LocalPlayerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLocalPlayer() {
        RemoveComponent(GameComponentsLookup.LocalPlayer);
    }

    /// <summary>
    /// LostControl marker. Clearing it with false removes the component and pushes it to the pool.
    /// </summary>
    public bool isLostControl {
        get { return HasComponent(GameComponentsLookup.LostControl); }
        set {
            if (value != isLostControl) {
                var index = GameComponentsLookup.LostControl;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : lostControlComponent;

                    // Attaches either a pooled instance or lostControlComponent; both serve the
                    // same purpose for a presence flag.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly LostControlComponent lostControlComponent = new LostControlComponent();

    /// <summary>
    /// Mana component. Despite the name pairing, AddMana(float) below attaches this Mana component,
    /// while the AddMana component is attached by AddAddMana.
    /// </summary>
    public ManaComponent mana { get { return (ManaComponent)GetComponent(GameComponentsLookup.Mana); } }
    public bool hasMana { get { return HasComponent(GameComponentsLookup.Mana); } }

    /// <summary>
    /// Throws if Mana is already present; use ReplaceMana to overwrite.
    /// </summary>
    public void AddMana(float newValue) {
        var index = GameComponentsLookup.Mana;
        var component = CreateComponent<ManaComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No clamping: ReplaceMana(-1f) stores -1 and ReplaceMana(1e9f) stores 1e9.
    /// </summary>
    public void ReplaceMana(float newValue) {
        var index = GameComponentsLookup.Mana;
        var component = CreateComponent<ManaComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMana() {
        RemoveComponent(GameComponentsLookup.Mana);
    }

    /// <summary>
    /// Mass holds a float. Zero and negative values are accepted.
    /// </summary>
    public MassComponent mass { get { return (MassComponent)GetComponent(GameComponentsLookup.Mass); } }
    public bool hasMass { get { return HasComponent(GameComponentsLookup.Mass); } }

    public void AddMass(float newValue) {
        var index = GameComponentsLookup.Mass;
        var component = CreateComponent<MassComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace writes the new mass on a fresh or pooled instance before the swap.
    /// </summary>
    public void ReplaceMass(float newValue) {
        var index = GameComponentsLookup.Mass;
        var component = CreateComponent<MassComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMass() {
        RemoveComponent(GameComponentsLookup.Mass);
    }

    /// <summary>
    /// MoveDir holds a Vector3 copied into the component.
    /// </summary>
    public MoveDirComponent moveDir { get { return (MoveDirComponent)GetComponent(GameComponentsLookup.MoveDir); } }
    public bool hasMoveDir { get { return HasComponent(GameComponentsLookup.MoveDir); } }

    /// <summary>
    /// Nothing normalises it: passing (3,4,0) stores length 5, not a unit vector.
    /// </summary>
    public void AddMoveDir(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.MoveDir;
        var component = CreateComponent<MoveDirComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMoveDir(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.MoveDir;
        var component = CreateComponent<MoveDirComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMoveDir() {
        RemoveComponent(GameComponentsLookup.MoveDir);
    }

    /// <summary>
    /// Movement holds a Vector3 separate from MoveDir, so the two can differ.
    /// </summary>
    public MovementComponent movement { get { return (MovementComponent)GetComponent(GameComponentsLookup.Movement); } }
    public bool hasMovement { get { return HasComponent(GameComponentsLookup.Movement); } }

    public void AddMovement(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Movement;
        var component = CreateComponent<MovementComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace is the way to change movement visibly to groups, because editing the copied struct
    /// in place is not possible through the getter.
    /// </summary>
    public void ReplaceMovement(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Movement;
        var component = CreateComponent<MovementComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMovement() {
        RemoveComponent(GameComponentsLookup.Movement);
    }

    /// <summary>
    /// Owner holds a GameEntity reference with no retain or validity check.
    /// </summary>
    public OwnerComponent owner { get { return (OwnerComponent)GetComponent(GameComponentsLookup.Owner); } }
    public bool hasOwner { get { return HasComponent(GameComponentsLookup.Owner); } }

    /// <summary>
    /// An entity may be given itself or null as owner; nothing here rejects either.
    /// </summary>
    public void AddOwner(GameEntity newValue) {
        var index = GameComponentsLookup.Owner;
        var component = CreateComponent<OwnerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOwner(GameEntity newValue) {
        var index = GameComponentsLookup.Owner;
        var component = CreateComponent<OwnerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOwner() {
        RemoveComponent(GameComponentsLookup.Owner);
    }

    /// <summary>
    /// Player marker. It stores no player number; PlayerId and PlayerConfigID hold those.
    /// </summary>
    public bool isPlayer {
        get { return HasComponent(GameComponentsLookup.Player); }
        set {
            if (value != isPlayer) {
                var index = GameComponentsLookup.Player;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerComponent;

                    // The false-to-true transition attaches the component and raises the added
                    // event once.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly PlayerComponent playerComponent = new PlayerComponent();

    /// <summary>
    /// PlayerConfigID holds an int on its own index, separate from PlayerId.
    /// </summary>
    public PlayerConfigIDComponent playerConfigID { get { return (PlayerConfigIDComponent)GetComponent(GameComponentsLookup.PlayerConfigID); } }
    public bool hasPlayerConfigID { get { return HasComponent(GameComponentsLookup.PlayerConfigID); } }

    public void AddPlayerConfigID(int newValue) {
        var index = GameComponentsLookup.PlayerConfigID;
        var component = CreateComponent<PlayerConfigIDComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace swaps the int without a removal step.
    /// </summary>
    public void ReplacePlayerConfigID(int newValue) {
        var index = GameComponentsLookup.PlayerConfigID;
        var component = CreateComponent<PlayerConfigIDComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerConfigID() {
        RemoveComponent(GameComponentsLookup.PlayerConfigID);
    }

    /// <summary>
    /// PlayerId holds an int. Nothing here checks uniqueness against other entities.
    /// </summary>
    public PlayerIdComponent playerId { get { return (PlayerIdComponent)GetComponent(GameComponentsLookup.PlayerId); } }
    public bool hasPlayerId { get { return HasComponent(GameComponentsLookup.PlayerId); } }

    public void AddPlayerId(int newValue) {
        var index = GameComponentsLookup.PlayerId;
        var component = CreateComponent<PlayerIdComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplacePlayerId(2) on an entity holding 1 leaves 2 and raises the replaced event.
    /// </summary>
    public void ReplacePlayerId(int newValue) {
        var index = GameComponentsLookup.PlayerId;
        var component = CreateComponent<PlayerIdComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerId() {
        RemoveComponent(GameComponentsLookup.PlayerId);
    }

    /// <summary>
    /// PlayerName holds a string.
    /// </summary>
    public PlayerNameComponent playerName { get { return (PlayerNameComponent)GetComponent(GameComponentsLookup.PlayerName); } }
    public bool hasPlayerName { get { return HasComponent(GameComponentsLookup.PlayerName); } }

    /// <summary>
    /// Null and empty names are stored as given.
    /// </summary>
    public void AddPlayerName(string newValue) {
        var index = GameComponentsLookup.PlayerName;
        var component = CreateComponent<PlayerNameComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerName(string newValue) {
        var index = GameComponentsLookup.PlayerName;
        var component = CreateComponent<PlayerNameComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerName() {
        RemoveComponent(GameComponentsLookup.PlayerName);
    }

    /// <summary>
    /// Position holds a Vector3. Because it is a struct, callers get a copy, and moving the entity
    /// needs ReplacePosition.
    /// </summary>
    public PositionComponent position { get { return (PositionComponent)GetComponent(GameComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(GameComponentsLookup.Position); } }

    public void AddPosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Position;
        var component = CreateComponent<PositionComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every call raises the replaced event, even when the new position equals the stored one.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Position;
        var component = CreateComponent<PositionComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(GameComponentsLookup.Position);
    }

    /// <summary>
    /// List of IPositionListener objects managed by the helpers below.
    /// </summary>
    public PositionListenerComponent positionListener { get { return (PositionListenerComponent)GetComponent(GameComponentsLookup.PositionListener); } }
    public bool hasPositionListener { get { return HasComponent(GameComponentsLookup.PositionListener); } }

    /// <summary>
    /// Throws if the component exists. A bare null argument is ambiguous between the two
    /// AddPositionListener overloads and needs a cast.
    /// </summary>
    public void AddPositionListener(List<IPositionListener> newValue) {
        var index = GameComponentsLookup.PositionListener;
        var component = CreateComponent<PositionListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePositionListener(List<IPositionListener> newValue) {
        var index = GameComponentsLookup.PositionListener;
        var component = CreateComponent<PositionListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePositionListener() {
        RemoveComponent(GameComponentsLookup.PositionListener);
    }

    /// <summary>
    /// Appends to the existing list or starts a new one, then replaces the component, so a listener
    /// added later joins the same list.
    /// </summary>
    public void AddPositionListener(IPositionListener value) {
        var list = hasPositionListener ? positionListener.value : new List<IPositionListener>();
        list.Add(value);
        ReplacePositionListener(list);
    }

    /// <summary>
    /// Throws through the getter if PositionListener is absent. Removing a listener not in the list
    /// is silently ignored by List.Remove.
    /// </summary>
    public void RemovePositionListener(IPositionListener value, bool removeComponentWhenEmpty = true) {
        var list = positionListener.value;
        list.Remove(value);
        // Trace: list [p], remove p gives Count 0. The default true removes the component, and a
        // later AddPositionListener(p) builds a new list.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemovePositionListener();
        } else {
            ReplacePositionListener(list);
        }
    }

    /// <summary>
    /// RawTriggerData holds a List&lt;TriggerData&gt;, on a separate index from TriggerEnter and
    /// TriggerExit.
    /// </summary>
    public RawTriggerDataComponent rawTriggerData { get { return (RawTriggerDataComponent)GetComponent(GameComponentsLookup.RawTriggerData); } }
    public bool hasRawTriggerData { get { return HasComponent(GameComponentsLookup.RawTriggerData); } }

    public void AddRawTriggerData(List<TriggerData> newValue) {
        var index = GameComponentsLookup.RawTriggerData;
        var component = CreateComponent<RawTriggerDataComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The list is attached as passed; a null list is accepted.
    /// </summary>
    public void ReplaceRawTriggerData(List<TriggerData> newValue) {
        var index = GameComponentsLookup.RawTriggerData;
        var component = CreateComponent<RawTriggerDataComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRawTriggerData() {
        RemoveComponent(GameComponentsLookup.RawTriggerData);
    }

    /// <summary>
    /// Holds an IRigidbody reference.
    /// </summary>
    public RigidbodyComponent rigidbody { get { return (RigidbodyComponent)GetComponent(GameComponentsLookup.Rigidbody); } }
    public bool hasRigidbody { get { return HasComponent(GameComponentsLookup.Rigidbody); } }

    public void AddRigidbody(IRigidbody newValue) {
        var index = GameComponentsLookup.Rigidbody;
        var component = CreateComponent<RigidbodyComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceRigidbody(null) leaves hasRigidbody true with a null value.
    /// </summary>
    public void ReplaceRigidbody(IRigidbody newValue) {
        var index = GameComponentsLookup.Rigidbody;
        var component = CreateComponent<RigidbodyComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRigidbody() {
        RemoveComponent(GameComponentsLookup.Rigidbody);
    }

    /// <summary>
    /// Rotation holds a UnityEngine.Quaternion copied in.
    /// </summary>
    public RotationComponent rotation { get { return (RotationComponent)GetComponent(GameComponentsLookup.Rotation); } }
    public bool hasRotation { get { return HasComponent(GameComponentsLookup.Rotation); } }

    /// <summary>
    /// default(Quaternion) is (0,0,0,0), not Quaternion.identity. Passing it stores all zeros.
    /// </summary>
    public void AddRotation(UnityEngine.Quaternion newValue) {
        var index = GameComponentsLookup.Rotation;
        var component = CreateComponent<RotationComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRotation(UnityEngine.Quaternion newValue) {
        var index = GameComponentsLookup.Rotation;
        var component = CreateComponent<RotationComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRotation() {
        RemoveComponent(GameComponentsLookup.Rotation);
    }

    /// <summary>
    /// List of IRotationListener objects managed by the helpers below.
    /// </summary>
    public RotationListenerComponent rotationListener { get { return (RotationListenerComponent)GetComponent(GameComponentsLookup.RotationListener); } }
    public bool hasRotationListener { get { return HasComponent(GameComponentsLookup.RotationListener); } }

    public void AddRotationListener(List<IRotationListener> newValue) {
        var index = GameComponentsLookup.RotationListener;
        var component = CreateComponent<RotationListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRotationListener(List<IRotationListener> newValue) {
        var index = GameComponentsLookup.RotationListener;
        var component = CreateComponent<RotationListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRotationListener() {
        RemoveComponent(GameComponentsLookup.RotationListener);
    }

    /// <summary>
    /// Reuses the stored list when hasRotationListener is true. Adding the same listener twice
    /// stores it twice.
    /// </summary>
    public void AddRotationListener(IRotationListener value) {
        var list = hasRotationListener ? rotationListener.value : new List<IRotationListener>();
        list.Add(value);
        ReplaceRotationListener(list);
    }

    /// <summary>
    /// Throws if RotationListener is absent, before any removal happens.
    /// </summary>
    public void RemoveRotationListener(IRotationListener value, bool removeComponentWhenEmpty = true) {
        var list = rotationListener.value;
        list.Remove(value);
        // With removeComponentWhenEmpty true and Count 0 the component goes away; otherwise the
        // list, even an empty one, is put back with Replace.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveRotationListener();
        } else {
            ReplaceRotationListener(list);
        }
    }

    /// <summary>
    /// RunawayStopTime holds one float, separate from RunawayTime.
    /// </summary>
    public RunawayStopTimeComponent runawayStopTime { get { return (RunawayStopTimeComponent)GetComponent(GameComponentsLookup.RunawayStopTime); } }
    public bool hasRunawayStopTime { get { return HasComponent(GameComponentsLookup.RunawayStopTime); } }

    public void AddRunawayStopTime(float newValue) {
        var index = GameComponentsLookup.RunawayStopTime;
        var component = CreateComponent<RunawayStopTimeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace overwrites the float; successive calls do not add together.
    /// </summary>
    public void ReplaceRunawayStopTime(float newValue) {
        var index = GameComponentsLookup.RunawayStopTime;
        var component = CreateComponent<RunawayStopTimeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRunawayStopTime() {
        RemoveComponent(GameComponentsLookup.RunawayStopTime);
    }

    /// <summary>
    /// RunawayTime holds its own float, independent of RunawayStopTime.
    /// </summary>
    public RunawayTimeComponent runawayTime { get { return (RunawayTimeComponent)GetComponent(GameComponentsLookup.RunawayTime); } }
    public bool hasRunawayTime { get { return HasComponent(GameComponentsLookup.RunawayTime); } }

    public void AddRunawayTime(float newValue) {
        var index = GameComponentsLookup.RunawayTime;
        var component = CreateComponent<RunawayTimeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Negative values are stored without a check.
    /// </summary>
    public void ReplaceRunawayTime(float newValue) {
        var index = GameComponentsLookup.RunawayTime;
        var component = CreateComponent<RunawayTimeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRunawayTime() {
        RemoveComponent(GameComponentsLookup.RunawayTime);
    }

    /// <summary>
    /// Scale holds a Vector3. default(Vector3) is zero, not Vector3.one, so an unset-looking value
    /// stores zero scale.
    /// </summary>
    public ScaleComponent scale { get { return (ScaleComponent)GetComponent(GameComponentsLookup.Scale); } }
    public bool hasScale { get { return HasComponent(GameComponentsLookup.Scale); } }

    public void AddScale(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Scale;
        var component = CreateComponent<ScaleComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The vector is copied in; no per-axis check is made.
    /// </summary>
    public void ReplaceScale(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Scale;
        var component = CreateComponent<ScaleComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveScale() {
        RemoveComponent(GameComponentsLookup.Scale);
    }

    /// <summary>
    /// Score holds an int.
    /// </summary>
    public ScoreComponent score { get { return (ScoreComponent)GetComponent(GameComponentsLookup.Score); } }
    public bool hasScore { get { return HasComponent(GameComponentsLookup.Score); } }

    public void AddScore(int newValue) {
        var index = GameComponentsLookup.Score;
        var component = CreateComponent<ScoreComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace sets the score outright: ReplaceScore(10) on an entity holding 4 leaves 10, not 14.
    /// </summary>
    public void ReplaceScore(int newValue) {
        var index = GameComponentsLookup.Score;
        var component = CreateComponent<ScoreComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveScore() {
        RemoveComponent(GameComponentsLookup.Score);
    }

    /// <summary>
    /// Shield holds an int. Zero and negative values are accepted.
    /// </summary>
    public ShieldComponent shield { get { return (ShieldComponent)GetComponent(GameComponentsLookup.Shield); } }
    public bool hasShield { get { return HasComponent(GameComponentsLookup.Shield); } }

    public void AddShield(int newValue) {
        var index = GameComponentsLookup.Shield;
        var component = CreateComponent<ShieldComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace writes the int on a new or pooled instance before the swap.
    /// </summary>
    public void ReplaceShield(int newValue) {
        var index = GameComponentsLookup.Shield;
        var component = CreateComponent<ShieldComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShield() {
        RemoveComponent(GameComponentsLookup.Shield);
    }

    /// <summary>
    /// Source holds an int on its own index.
    /// </summary>
    public SourceComponent source { get { return (SourceComponent)GetComponent(GameComponentsLookup.Source); } }
    public bool hasSource { get { return HasComponent(GameComponentsLookup.Source); } }

    public void AddSource(int newValue) {
        var index = GameComponentsLookup.Source;
        var component = CreateComponent<SourceComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the int raises the replaced event even when the value is unchanged.
    /// </summary>
    public void ReplaceSource(int newValue) {
        var index = GameComponentsLookup.Source;
        var component = CreateComponent<SourceComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSource() {
        RemoveComponent(GameComponentsLookup.Source);
    }

    /// <summary>
    /// Speed holds a float, separate from the SpeedUp marker.
    /// </summary>
    public SpeedComponent speed { get { return (SpeedComponent)GetComponent(GameComponentsLookup.Speed); } }
    public bool hasSpeed { get { return HasComponent(GameComponentsLookup.Speed); } }

    public void AddSpeed(float newValue) {
        var index = GameComponentsLookup.Speed;
        var component = CreateComponent<SpeedComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No clamping: ReplaceSpeed(-2f) stores -2.
    /// </summary>
    public void ReplaceSpeed(float newValue) {
        var index = GameComponentsLookup.Speed;
        var component = CreateComponent<SpeedComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpeed() {
        RemoveComponent(GameComponentsLookup.Speed);
    }

    /// <summary>
    /// SpeedUp marker. It carries no factor; its presence alone is recorded.
    /// </summary>
    public bool isSpeedUp {
        get { return HasComponent(GameComponentsLookup.SpeedUp); }
        set {
            if (value != isSpeedUp) {
                var index = GameComponentsLookup.SpeedUp;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : speedUpComponent;

                    // Attaches a pooled instance or speedUpComponent on the false-to-true
                    // transition.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly SpeedUpComponent speedUpComponent = new SpeedUpComponent();

    /// <summary>
    /// Target holds a GameEntity reference. It is independent of TargetId, which holds an int.
    /// </summary>
    public TargetComponent target { get { return (TargetComponent)GetComponent(GameComponentsLookup.Target); } }
    public bool hasTarget { get { return HasComponent(GameComponentsLookup.Target); } }

    /// <summary>
    /// Null and this entity itself are accepted as the target.
    /// </summary>
    public void AddTarget(GameEntity newValue) {
        var index = GameComponentsLookup.Target;
        var component = CreateComponent<TargetComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTarget(GameEntity newValue) {
        var index = GameComponentsLookup.Target;
        var component = CreateComponent<TargetComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget() {
        RemoveComponent(GameComponentsLookup.Target);
    }

    /// <summary>
    /// TargetId holds an int. Nothing ties it to the Target component.
    /// </summary>
    public TargetIdComponent targetId { get { return (TargetIdComponent)GetComponent(GameComponentsLookup.TargetId); } }
    public bool hasTargetId { get { return HasComponent(GameComponentsLookup.TargetId); } }

    public void AddTargetId(int newValue) {
        var index = GameComponentsLookup.TargetId;
        var component = CreateComponent<TargetIdComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace stores the int without checking that any entity has this id.
    /// </summary>
    public void ReplaceTargetId(int newValue) {
        var index = GameComponentsLookup.TargetId;
        var component = CreateComponent<TargetIdComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetId() {
        RemoveComponent(GameComponentsLookup.TargetId);
    }

    /// <summary>
    /// Time holds a float on its own index, separate from Timer.
    /// </summary>
    public TimeComponent time { get { return (TimeComponent)GetComponent(GameComponentsLookup.Time); } }
    public bool hasTime { get { return HasComponent(GameComponentsLookup.Time); } }

    public void AddTime(float newValue) {
        var index = GameComponentsLookup.Time;
        var component = CreateComponent<TimeComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace overwrites the stored float; there is no accumulation.
    /// </summary>
    public void ReplaceTime(float newValue) {
        var index = GameComponentsLookup.Time;
        var component = CreateComponent<TimeComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTime() {
        RemoveComponent(GameComponentsLookup.Time);
    }

    /// <summary>
    /// Timer holds a float independent of Time and Duration.
    /// </summary>
    public TimerComponent timer { get { return (TimerComponent)GetComponent(GameComponentsLookup.Timer); } }
    public bool hasTimer { get { return HasComponent(GameComponentsLookup.Timer); } }

    public void AddTimer(float newValue) {
        var index = GameComponentsLookup.Timer;
        var component = CreateComponent<TimerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceTimer(0f) stores zero and keeps the component attached.
    /// </summary>
    public void ReplaceTimer(float newValue) {
        var index = GameComponentsLookup.Timer;
        var component = CreateComponent<TimerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTimer() {
        RemoveComponent(GameComponentsLookup.Timer);
    }

    /// <summary>
    /// Trap marker, separate from TrapStatus and the TrapTimer marker.
    /// </summary>
    public bool isTrap {
        get { return HasComponent(GameComponentsLookup.Trap); }
        set {
            if (value != isTrap) {
                var index = GameComponentsLookup.Trap;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : trapComponent;

                    // The static trapComponent is used whenever the Trap pool is empty.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly TrapComponent trapComponent = new TrapComponent();

    /// <summary>
    /// TrapStatus holds a TrapStatus value; the index and the type share the name.
    /// </summary>
    public TrapStatusComponent trapStatus { get { return (TrapStatusComponent)GetComponent(GameComponentsLookup.TrapStatus); } }
    public bool hasTrapStatus { get { return HasComponent(GameComponentsLookup.TrapStatus); } }

    public void AddTrapStatus(TrapStatus newValue) {
        var index = GameComponentsLookup.TrapStatus;
        var component = CreateComponent<TrapStatusComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing status through Replace keeps the entity in TrapStatus groups.
    /// </summary>
    public void ReplaceTrapStatus(TrapStatus newValue) {
        var index = GameComponentsLookup.TrapStatus;
        var component = CreateComponent<TrapStatusComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTrapStatus() {
        RemoveComponent(GameComponentsLookup.TrapStatus);
    }

    /// <summary>
    /// TrapTimer marker on its own index. It carries no time value.
    /// </summary>
    public bool isTrapTimer {
        get { return HasComponent(GameComponentsLookup.TrapTimer); }
        set {
            if (value != isTrapTimer) {
                var index = GameComponentsLookup.TrapTimer;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : trapTimerComponent;

                    // Raises the added event once per false-to-true transition.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly TrapTimerComponent trapTimerComponent = new TrapTimerComponent();

    /// <summary>
    /// Trigger2D holds an ITrigger2D, separate from the Trigger component, which holds ITrigger.
    /// </summary>
    public Trigger2DComponent trigger2D { get { return (Trigger2DComponent)GetComponent(GameComponentsLookup.Trigger2D); } }
    public bool hasTrigger2D { get { return HasComponent(GameComponentsLookup.Trigger2D); } }

    public void AddTrigger2D(ITrigger2D newValue) {
        var index = GameComponentsLookup.Trigger2D;
        var component = CreateComponent<Trigger2DComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Null is accepted and leaves hasTrigger2D true.
    /// </summary>
    public void ReplaceTrigger2D(ITrigger2D newValue) {
        var index = GameComponentsLookup.Trigger2D;
        var component = CreateComponent<Trigger2DComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTrigger2D() {
        RemoveComponent(GameComponentsLookup.Trigger2D);
    }

    /// <summary>
    /// Trigger holds an ITrigger reference.
    /// </summary>
    public TriggerComponent trigger { get { return (TriggerComponent)GetComponent(GameComponentsLookup.Trigger); } }
    public bool hasTrigger { get { return HasComponent(GameComponentsLookup.Trigger); } }

    public void AddTrigger(ITrigger newValue) {
        var index = GameComponentsLookup.Trigger;
        var component = CreateComponent<TriggerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same reference still raises the replaced event.
    /// </summary>
    public void ReplaceTrigger(ITrigger newValue) {
        var index = GameComponentsLookup.Trigger;
        var component = CreateComponent<TriggerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTrigger() {
        RemoveComponent(GameComponentsLookup.Trigger);
    }

    /// <summary>
    /// Triggered marker, independent of the TriggerExited marker.
    /// </summary>
    public bool isTriggered {
        get { return HasComponent(GameComponentsLookup.Triggered); }
        set {
            if (value != isTriggered) {
                var index = GameComponentsLookup.Triggered;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : triggeredComponent;

                    // Attaches a pooled instance or triggeredComponent when the marker is first
                    // set.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly TriggeredComponent triggeredComponent = new TriggeredComponent();

    /// <summary>
    /// TriggerEnter holds its own List&lt;TriggerData&gt;, separate from the lists in
    /// RawTriggerData and TriggerExit.
    /// </summary>
    public TriggerEnterComponent triggerEnter { get { return (TriggerEnterComponent)GetComponent(GameComponentsLookup.TriggerEnter); } }
    public bool hasTriggerEnter { get { return HasComponent(GameComponentsLookup.TriggerEnter); } }

    public void AddTriggerEnter(List<TriggerData> newValue) {
        var index = GameComponentsLookup.TriggerEnter;
        var component = CreateComponent<TriggerEnterComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The list is attached as passed. Changing its contents later without Replace raises no event.
    /// </summary>
    public void ReplaceTriggerEnter(List<TriggerData> newValue) {
        var index = GameComponentsLookup.TriggerEnter;
        var component = CreateComponent<TriggerEnterComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTriggerEnter() {
        RemoveComponent(GameComponentsLookup.TriggerEnter);
    }

    /// <summary>
    /// TriggerExit holds a List&lt;TriggerData&gt; on its own index.
    /// </summary>
    public TriggerExitComponent triggerExit { get { return (TriggerExitComponent)GetComponent(GameComponentsLookup.TriggerExit); } }
    public bool hasTriggerExit { get { return HasComponent(GameComponentsLookup.TriggerExit); } }

    public void AddTriggerExit(List<TriggerData> newValue) {
        var index = GameComponentsLookup.TriggerExit;
        var component = CreateComponent<TriggerExitComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A null list is accepted.
    /// </summary>
    public void ReplaceTriggerExit(List<TriggerData> newValue) {
        var index = GameComponentsLookup.TriggerExit;
        var component = CreateComponent<TriggerExitComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTriggerExit() {
        RemoveComponent(GameComponentsLookup.TriggerExit);
    }

    /// <summary>
    /// TriggerExited marker. Setting it leaves isTriggered unchanged.
    /// </summary>
    public bool isTriggerExited {
        get { return HasComponent(GameComponentsLookup.TriggerExited); }
        set {
            if (value != isTriggerExited) {
                var index = GameComponentsLookup.TriggerExited;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : triggerExitedComponent;

                    // Raises the added event for TriggerExited on the transition to present.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly TriggerExitedComponent triggerExitedComponent = new TriggerExitedComponent();

    /// <summary>
    /// Maps int keys to TriggerData. A dictionary holds at most one TriggerData per key.
    /// </summary>
    public TriggerRecordComponent triggerRecord { get { return (TriggerRecordComponent)GetComponent(GameComponentsLookup.TriggerRecord); } }
    public bool hasTriggerRecord { get { return HasComponent(GameComponentsLookup.TriggerRecord); } }

    public void AddTriggerRecord(Dictionary<int, TriggerData> newValue) {
        var index = GameComponentsLookup.TriggerRecord;
        var component = CreateComponent<TriggerRecordComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The dictionary is attached as given; a null dictionary leaves hasTriggerRecord true.
    /// </summary>
    public void ReplaceTriggerRecord(Dictionary<int, TriggerData> newValue) {
        var index = GameComponentsLookup.TriggerRecord;
        var component = CreateComponent<TriggerRecordComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTriggerRecord() {
        RemoveComponent(GameComponentsLookup.TriggerRecord);
    }

    /// <summary>
    /// TurboConsumeManaRadio is the component class name as used, with no Component suffix. It
    /// holds one float.
    /// </summary>
    public TurboConsumeManaRadio turboConsumeManaRadio { get { return (TurboConsumeManaRadio)GetComponent(GameComponentsLookup.TurboConsumeManaRadio); } }
    public bool hasTurboConsumeManaRadio { get { return HasComponent(GameComponentsLookup.TurboConsumeManaRadio); } }

    public void AddTurboConsumeManaRadio(float newValue) {
        var index = GameComponentsLookup.TurboConsumeManaRadio;
        var component = CreateComponent<TurboConsumeManaRadio>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No range check: any float, including zero or a negative value, is stored.
    /// </summary>
    public void ReplaceTurboConsumeManaRadio(float newValue) {
        var index = GameComponentsLookup.TurboConsumeManaRadio;
        var component = CreateComponent<TurboConsumeManaRadio>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTurboConsumeManaRadio() {
        RemoveComponent(GameComponentsLookup.TurboConsumeManaRadio);
    }

    /// <summary>
    /// Holds an IView reference.
    /// </summary>
    public ViewComponent view { get { return (ViewComponent)GetComponent(GameComponentsLookup.View); } }
    public bool hasView { get { return HasComponent(GameComponentsLookup.View); } }

    public void AddView(IView newValue) {
        var index = GameComponentsLookup.View;
        var component = CreateComponent<ViewComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceView(null) keeps hasView true with a null value.
    /// </summary>
    public void ReplaceView(IView newValue) {
        var index = GameComponentsLookup.View;
        var component = CreateComponent<ViewComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveView() {
        RemoveComponent(GameComponentsLookup.View);
    }

    /// <summary>
    /// WorldConfig holds a value of the type also named WorldConfig; the getter throws until it is
    /// added.
    /// </summary>
    public WorldConfigComponent worldConfig { get { return (WorldConfigComponent)GetComponent(GameComponentsLookup.WorldConfig); } }
    public bool hasWorldConfig { get { return HasComponent(GameComponentsLookup.WorldConfig); } }

    public void AddWorldConfig(WorldConfig newValue) {
        var index = GameComponentsLookup.WorldConfig;
        var component = CreateComponent<WorldConfigComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace swaps in a new WorldConfig reference and raises the replaced event even if the same
    /// one is passed.
    /// </summary>
    public void ReplaceWorldConfig(WorldConfig newValue) {
        var index = GameComponentsLookup.WorldConfig;
        var component = CreateComponent<WorldConfigComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldConfig() {
        RemoveComponent(GameComponentsLookup.WorldConfig);
    }
}
