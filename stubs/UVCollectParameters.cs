// Stand-in for the outside library UVCollectParameters: the collect status that a spectrum keeps
// among its sub-components.
using ParamObj;

namespace UVCollectParameters
{
    public class UVCollectStatus : ParamObject
    {
        public double BaselineWL1 { get; set; }
        public double BaselineValue1 { get; set; }
        public double ActualPathlength1 { get; set; }
        public string SamplingDeviceName { get; set; }
    }
}
