/*
 * Scene-wide singleton of tuning values. The movement fields start from the Prm player constants
 * (mass, max force, max speed without ball, turn rate), and as public serialized fields they can
 * be changed per instance.
 */
namespace Obsolete
{
    public class ConfigManager : SingletonMono<ConfigManager>
    {
        public TurnType turnType;
        public float size;
        public float itemGeneratorRadius;
        public float itemTriggerTime;
        public float itemDuration;
        public float itemProb;
        public float mass = Prm.PlayerMass;
        public float maxForce = Prm.PlayerMaxForce;
        public float maxSpeed = Prm.PlayerMaxSpeedWithoutBall;
        public float maxTurnRate = Prm.PlayerMaxTurnRate;
        public float C = 1f;
    }
}
