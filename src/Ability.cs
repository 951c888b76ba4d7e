/*
 * Holds an ability type and its config; the constructor sets neither.
 */
using UnityEngine;
using Config;

public class Ability
{
    public AbilityType type;
    public AbilityConfig config;


    public Ability()
    {
    }
}
