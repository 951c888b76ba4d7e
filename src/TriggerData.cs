using Config;

public enum TriggerStatus {
    Enter,
    Stay,
    Exit,
}

public class TriggerData {

    public int detectorId;
    public int targetId;
    public TriggerStatus status = TriggerStatus.Exit;

    /// <summary>
    /// The shift by zero leaves detectorId unchanged, so the key is just the sum of the two ids;
    /// for example 3 and 5 give the same key as 5 and 3.
    /// </summary>
    public long key {
        get {
            return  (detectorId << 0) + targetId;
		} 
	}
}
