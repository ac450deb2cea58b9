// Stand-in for the outside library SpectrumFileFormat: a UV-Vis spectrum whose sub-components hold
// its collect status when it has one.
using System;
using System.Collections.Generic;
using DataVectorInterfaces;
using ParamObj;

namespace SpectrumFileFormat
{
    public class UVSpectrum : ParamObject, IDataVector, IParamObjectList
    {
        public UVSpectrum()
        {
            Wavelengths = new List<double>();
            Absorbances = new List<double>();
        }

        public string Title { get; set; }
        public DateTime Time { get; set; }
        public IList<double> Wavelengths { get; set; }
        public IList<double> Absorbances { get; set; }

        public IReportable GetParamObjectByName(string name)
        {
            foreach (IReportable component in SubComponents)
            {
                if (component.GetType().FullName == name)
                {
                    return component;
                }
            }
            return null;
        }
    }
}
