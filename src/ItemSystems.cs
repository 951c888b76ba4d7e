/*
 * Builds the item pipeline in this order: initial setup and timers, respawn, expiry, and flashing.
 */
using Config;
using Crystal;
using DG.Tweening;
using Debuger;
using Entitas;
using FishRun;
using UnityEngine;

public class ItemSystems : Feature
{
    public ItemSystems(Contexts contexts, Services services)
    {
        Add(new ItemSetupSystem(contexts, services));
        Add(new FishRun.ItemRespawnSystem(contexts, services));
        Add(new ItemLifeOverSystem(contexts));

        Add(new FishRun.ItemFlashSystem(contexts, services));

    }
}
