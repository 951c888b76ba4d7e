/*
 * Plays animations on a child Animator based on an entity's motion flags. Init registers this
 * component as the entity's animation listener. Bind, which does nothing before Init, finds the
 * Animator among the children. OnAnimation then picks one CrossFade by a fixed flag priority for
 * each entity kind. Die, Injure and Attack also start coroutines that later clear the Injure or
 * Attack flag or, after a death, expire all buffs and mark the entity destroyed.
 */
using ECMath;
using FishRun;
using FishRun.ECS.Components.Battle;
using FishRun.Utils;
using UnityEngine;

namespace FishRun
{
    public class UAnimator : MonoBehaviour, IAnimator, IAnimationListener
    {
        private Animator _animator;
        private GameEntity _entity;

        public UAnimator()
        {
        }

        public void Init(Contexts contexts, GameEntity entity)
        {
            _entity = entity;
            _entity.AddAnimationListener(this);
        }

        public void Bind()
        {
            if (null == _entity)
            {
                return;
            }
            // An Animator found on an earlier call is kept, so calling Bind again is harmless.
            if (_animator == null)
            {
                _animator = GetComponentInChildren<Animator>();
            }
        }

        void Update()
        {
        }

        public void OnAnimation(GameEntity entity, AnimatorMotionType value)
        {
            // Events that arrive before Bind has found an Animator are dropped, not queued.
            if (_animator == null)
            {
                return;
            }

            // Creep is tested before character, so an entity with both flags takes this branch.
            // The first matching flag wins, in the order Die, Roll, Stand, Bite, Slow, then Run.
            if (entity.isCreep)
            {
                if (value.HasAnimatorMotion(AnimatorMotionType.Die))
                {
                    if (entity.isCharacter)
                        _animator.CrossFade("Die", 0.1f);
                    else
                        _animator.CrossFade("Fall", 0.1f);
                    // One second after the death animation starts, buffs are expired and the
                    // entity is marked destroyed.
                    StartCoroutine(ObjectIsDie(1f));
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Roll))
                {
                    _animator.CrossFade("Roll", 0.1f);
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Stand))
                {
                    _animator.CrossFade("Stand", 0.1f);
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Bite))
                {
                    _animator.CrossFade("Bite", 0.1f);
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Slow))
                {
                    _animator.CrossFade("Slow", 0.1f);
                }
                else
                {
                    _animator.CrossFade("Run", 0.1f);
                }
            }
            else if (entity.isCharacter)
            {
                // Characters check Die, Stand, Injure, Attack and Rush in that order, and
                // otherwise run with a longer 0.4 blend.
                if (value.HasAnimatorMotion(AnimatorMotionType.Die))
                {
                    if (entity.isCharacter)
                        _animator.CrossFade("Die", 0.1f);
                    else
                        _animator.CrossFade("Fall", 0.1f);
                    StartCoroutine(ObjectIsDie(1f));
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Stand))
                {
                    _animator.CrossFade("Stand", 0.1f);
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Injure))
                {
                    _animator.CrossFade("Injure2", 0.1f);
                    // After 2.134 seconds the coroutine calls ReplaceAinmatorMotion with Injure
                    // and false.
                    StartCoroutine(RemoveInjureAni(2.134f));
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Attack))
                {
                    // A positive draw from -1 to 1 plays Attack, and any other value plays
                    // Attack2.
                    var atkAni = RandomHelper.Range(-1f, 1f) > 0 ? "Attack" : "Attack2";
                    _animator.CrossFade(atkAni, 0.1f);
                    StartCoroutine(RemoveAttackAni(1.067f));
                }
                else if (value.HasAnimatorMotion(AnimatorMotionType.Rush))
                {
                    _animator.CrossFade("Rush", 0.1f);
                }
                else
                {
                    _animator.CrossFade("Run", 0.4f);
                }
            }
        }

        private System.Collections.IEnumerator RemoveInjureAni(float time)
        {
            // WaitForSeconds counts scaled Unity time, not the lockstep step, so these delays are
            // not tied to the simulation tick.
            yield return new WaitForSeconds(time);
            _entity.ReplaceAinmatorMotion(AnimatorMotionType.Injure, false);
        }

        private System.Collections.IEnumerator RemoveAttackAni(float time)
        {
            yield return new WaitForSeconds(time);
            _entity.ReplaceAinmatorMotion(AnimatorMotionType.Attack, false);
        }

        private System.Collections.IEnumerator ObjectIsDie(float time)
        {
            yield return new WaitForSeconds(time);

            //摧毁时一起销毁Buff
            if (this._entity.hasBuffContainer && this._entity.buffContainer.value.Count > 0)
            {
                // Each buff in the container is flagged expired before the entity itself is marked
                // destroyed.
                foreach (var item in this._entity.buffContainer.value)
                {
                    item.Value.isExpired = true;
                }
            }

            _entity.isDestroyed = true;
        }
    }
}
