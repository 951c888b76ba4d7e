/*
 * Entitas context attribute that marks components as belonging to the Status context.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class StatusAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute
{
    public StatusAttribute() : base("Status") { }
}
