/*
 * Holds one kinetics stage: delay, interval time and duration as floats, plus an interval count.
 */
namespace DataStorage.SharedObjects_S
{
    public class KineticsStage
    {
        public float Delay { get; set; }
        public float IntervalTime { get;  set; }
        public float Duration { get; set; }
        public int NumberOfIntervals { get; set; }
    }
}
