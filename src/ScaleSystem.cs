/*
 * Copies each changed Scale component onto the entity's view.
 */
using Entitas;
using System.Collections.Generic;
using Debuger;
using Crystal;
using FishRun;


/// <summary>
/// 改变显示对象的比例
/// </summary>
public class ScaleSystem : ReactiveSystem<GameEntity> {
	readonly IGroup<GameEntity> _group;
	public ScaleSystem(Contexts contexts) : base(contexts.game) {
		_group = contexts.game.GetGroup(GameMatcher.Scale);
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		// 需要添加验证。这些验证是关心添加组件或是关心 改变组件
		return context.CreateCollector(GameMatcher.Scale);
	}

	protected override bool Filter(GameEntity entity) {
		//查看是否满足属于某一组，而为这个组做的操作。
		return entity.hasView;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			e.view.value.Scale = e.scale.value;
		}
	}
}
