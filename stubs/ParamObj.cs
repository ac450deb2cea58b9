// Stand-in for the outside library ParamObj: a reportable object holding named, typed report
// parameters and its sub-components.
using System;
using System.Collections.Generic;
using DataVectorInterfaces;

namespace ParamObj
{
    public class ParamObject : IReportable
    {
        private readonly List<KeyValuePair<string, object>> reportParams = new List<KeyValuePair<string, object>>();
        private readonly List<IReportable> subComponents = new List<IReportable>();

        public IList<IReportable> SubComponents
        {
            get { return subComponents; }
        }

        public void AddReportParam(string name, object value)
        {
            reportParams.Add(new KeyValuePair<string, object>(name, value));
        }

        public int GetReportParamCount()
        {
            return reportParams.Count;
        }

        public Type GetReportParamType(int index)
        {
            return reportParams[index].Value.GetType();
        }

        public string GetReportParamName(int index)
        {
            return reportParams[index].Key;
        }

        public object GetReportParamValue(int index)
        {
            return reportParams[index].Value;
        }
    }
}
