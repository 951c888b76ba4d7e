/*
 * A feature that adds no systems to its group.
 */
using Entitas;
using Debuger;
using Crystal;
using FishRun;

namespace FishRun {
    public class HPSystem : Feature {
        public HPSystem(Contexts contexts, Services services) {


        }


    }

}
