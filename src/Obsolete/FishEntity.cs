/*
 * Fish AI built on PlayerBase, with tuning values kept on a FishDataMono component. Init stores
 * that component and builds a state machine that starts in IdleState and enters it. Each Update
 * runs the state machine before the base update. RandomMove, EvadeMove and ChaseMove retarget
 * steering only when their condition holds: the random target has been reached, or Time.time has
 * passed nextEvadeTime or nextChaseTime. Die hides the GameObject and schedules Reborn, which
 * shows it again near the player and switches back to IdleState.
 */
using UnityEngine;
using System;
using Garmerio;
using WELRARIO.Network;
using WELRARIO.Timeline;

namespace Obsolete
{
    public class FishDataMono : MonoBehaviour
    {
        public float size;
        public float speed;
        public float criticalSpeed;
        public float maxSpeed;
        public float chaseSpeed;
        public float chaseGuardingArea;
        public float exitChaseGuardingArea;
        public float evadeGuardingArea;
        public float decisionTime;
        public float acceleration;
        public float k1;
        public float k2;
        public float k3;
        public float k4;
        public float maxChaseDeltaTime;
        public float maxTurnRate;
        public float maxTurnRateForLowSpeed;
        public float eatArea;
        float chaseTime;
        float chaseLazyTime;
        public float bornFar;
        public Transform alarm;
    }

    public class FishEntity : PlayerBase
    {

        FishDataMono m_data;

        public StateMachine<FishEntity> stateMachine;

        public Vector2 randomTarget;
        public Vector2 evadeTarget;
        public float nextEvadeTime;

        public Vector2 chaseTarget;
        public float nextChaseTime = 0;
        /// <summary>
        /// 小鱼AI
        /// </summary>
        /// <param name="heading">朝向</param>
        /// <param name="velocity">线速度</param>
        /// <param name="mass">质量</param>
        /// <param name="maxForce">驱动力大小</param>
        /// <param name="maxSpeed">最大线速度</param>
        /// <param name="maxTurnRate">最大角速度</param>
        /// <param name="scale">大小</param>
        public FishEntity(Vector2 heading, Vector2 velocity, float mass, float maxForce, float maxSpeed, float maxTurnRate, float scale)
            : base(heading, velocity, mass, maxForce, maxSpeed, maxTurnRate, scale)
        {

        }

        public FishDataMono Data
        {
            get { return m_data; }
        }

        /// <summary>
        /// Must run before Update, because stateMachine and m_data are only set here.
        /// </summary>
        public void Init(FishDataMono data)
        {
            //data 初始化基本数据
            m_data = data;
            //初始化状态机
            stateMachine = new StateMachine<FishEntity>(this);
            stateMachine.SetCurrentState(Singleton<IdleState>.Instance);
            stateMachine.SetPreviousState(IdleState.Instance);
            //enter当前状态
            stateMachine.GetCurrentState().Enter(this);
        }

        public override void UpdateData()
        {
            maxForce = m_data.acceleration;
            // maxForce comes from acceleration. The turn rate is maxTurnRate while speed is above
            // criticalSpeed and maxTurnRateForLowSpeed otherwise.
            maxTurnRate = m_vVelocity.magnitude > m_data.criticalSpeed ? m_data.maxTurnRate : m_data.maxTurnRateForLowSpeed;

        }

        public override void Update()
        {
            // The state machine runs first so any target it sets is used by this frame's base
            // update.
            stateMachine.Update();
            base.Update();
        }
        /// <summary>
        /// 随机
        /// </summary>
        public void RandomMove()
        {
            // A new target is picked only within 0.5 units of the current one, drawn uniformly
            // from the square [-100,100] on each axis.
            if (Vector2.Distance(randomTarget, position) < 0.5f)
            {
                SetRandomTarget();
                steering.SetTarget(randomTarget);
            }
        }

        public void SetRandomTarget()
        {
            randomTarget = new Vector2(UnityEngine.Random.Range(-100f, 100f), UnityEngine.Random.Range(-100f, 100f));
        }
        /// <summary>
        /// 躲避
        /// </summary>
        public void EvadeMove()
        {
            // The target is refreshed only after the timer set by SetNextEvadeTime runs out.
            if (Time.time > nextEvadeTime)
            {
                SetEvadeTarget();
                steering.SetTarget(evadeTarget);
                SetNextEvadeTime();
            }
        }

        public void SetEvadeTarget()
        {
            float degree = 90;
            PlayerEntity player = SingletonMono<GameManager>.Instance.player;

            float dist = Vector2.Distance(position, player.position);
            Debug.LogError(position.ToString("f4") + "; " + player.position.ToString("f4"));
            Debug.LogError(dist);
            // k1³/dist³ and k2³/dist³ bound a random offset angle in degrees, which is then
            // clamped to ±90. With k1=2, k2=4 and dist=2 the bounds are 1 and 8.
            float arcsin1 = Data.k1 * Data.k1 * Data.k1 / (dist * dist * dist);
            float arcsin2 = Data.k2 * Data.k2 * Data.k2 / (dist * dist * dist);

            float arcnum = UnityEngine.Random.Range(arcsin1, arcsin2);


            arcnum = arcnum > degree ? degree : arcnum;
            arcnum = arcnum < -degree ? -degree : arcnum;

            //targetDir与fish_heading的角度为arcnum
            float ang = (UnityEngine.Random.Range(0f, 1f) > 0.5f ? arcnum : -arcnum) * Mathf.Deg2Rad;



            // The target lies 100 units out along the direction away from the player, rotated by
            // ang.
            var targetDir = (position - player.position).normalized;
            Vector2 newDir = new Vector2(targetDir.x, targetDir.y);
            Transforms.Vec2DRotateAroundOrigin(ref newDir, ang);
            
            evadeTarget = position + newDir * 100;
        }

        public void SetNextEvadeTime()
        {
            // The interval grows linearly with distance: k3 = 0.1 at distance 20 gives 2 seconds.
            nextEvadeTime = Time.time + Data.k3 * Vector2.Distance(position, SingletonMono<GameManager>.Instance.player.position);
        }
        /// <summary>
        /// 追逐
        /// </summary>
        public void ChaseMove()
        {
            if (Time.time > nextChaseTime)
            {
                SetChaseTarget();
                steering.SetTarget(chaseTarget);
                SetNextChaseTime();
            }
        }

        public void SetChaseTarget()
        {
            // The target is 100 units from the fish, straight toward the player.
            chaseTarget = position + (SingletonMono<GameManager>.Instance.player.position - position).normalized * 100;
        }

        public void SetNextChaseTime()
        {
            // The interval k4 / speed is capped at maxChaseDeltaTime: k4=3 at speed 2 gives 1.5 s,
            // cut to 1 s by a cap of 1. At zero speed with k4 > 0 the division gives infinity, and
            // the cap applies.
            float time = Data.k4 / velocity.magnitude;
            if (time > Data.maxChaseDeltaTime)
            {
                time = Data.maxChaseDeltaTime;
            }
            nextChaseTime = Time.time + time;
        }

        public void Die()
        {
            Data.transform.gameObject.SetActive(false);
            // Reborn is queued on TimelineManager with the argument 1.
            SingletonMono<TimelineManager>.Instance.AddTask(1, Reborn);
        }

        void Reborn()
        {
            Data.transform.gameObject.SetActive(true);
            // Reappears offset by (3,3) from the player.
            position = SingletonMono<GameManager>.Instance.player.position + Vector2.one*3;
            stateMachine.ChangeState(IdleState.Instance);
        }
    }
}
