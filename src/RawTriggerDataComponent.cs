/*
 * Overlaps gathered this step by detection, then consumed and cleared by processing.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

[Game]
public class RawTriggerDataComponent : IComponent {

    public List<TriggerData> value;
}
