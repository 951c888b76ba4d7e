/*
 * A feature that adds no systems to its group.
 */
using Entitas;
using Debuger;
using Crystal;
using FishRun;


namespace FishRun {
	/// <summary>
	/// 局部形变系统
	/// </summary>
	public class DeformSystems : Feature {
		public DeformSystems(Contexts contexts, Services services) {

		}
	}
}
