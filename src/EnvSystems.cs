/*
 * Groups the environment setup systems, currently InitEnvSystem alone.
 */
using Entitas;
using Debuger;
using Crystal;
using FishRun;


public class EnvSystems : Feature {
    public EnvSystems(Contexts contexts, Services services) {
        Add(new InitEnvSystem(contexts, services));
    }
}
