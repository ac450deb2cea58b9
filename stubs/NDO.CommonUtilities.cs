// Stand-in for the outside library NDO.CommonUtilities: reads a stored spectrum and a stored results
// tree from JSV text with ServiceStack.Text's TypeSerializer. The formats:
// - a spectrum: {Title:Sample 1,Time:2026-03-01T10:00:00Z,Wavelengths:[230,260,280,340],
//   Absorbances:[0.91,1.52,0.82,0.02],CollectStatus:{BaselineWL1:340,BaselineValue1:0.02,
//   ActualPathlength1:1,SamplingDeviceName:Pedestal}}; without CollectStatus the spectrum has no
//   sub-component.
// - a results tree: a node is {Params:[{Name:A260,Value:30.41}],SubComponents:[...]}, either part
//   optional; a value is a System.Double where it parses as an invariant-culture number, else a
//   System.String.
using System;
using System.Collections.Generic;
using System.Globalization;
using DataVectorInterfaces;
using ParamObj;
using ServiceStack.Text;
using SpectrumFileFormat;
using UVCollectParameters;

namespace NDO.CommonUtilities
{
    public static class SerializeUtils
    {
        public static IDataVector DeserializeDVFromString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            StoredSpectrum stored = TypeSerializer.DeserializeFromString<StoredSpectrum>(text);
            UVSpectrum spectrum = new UVSpectrum { Title = stored.Title, Time = stored.Time };
            if (stored.Wavelengths != null)
            {
                spectrum.Wavelengths = stored.Wavelengths;
            }
            if (stored.Absorbances != null)
            {
                spectrum.Absorbances = stored.Absorbances;
            }
            if (stored.CollectStatus != null)
            {
                spectrum.SubComponents.Add(stored.CollectStatus);
            }
            return spectrum;
        }

        public static IReportable DeSerializeSpectrumResults(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return ToParamObject(TypeSerializer.DeserializeFromString<StoredNode>(text));
        }

        private static ParamObject ToParamObject(StoredNode node)
        {
            ParamObject paramObject = new ParamObject();
            if (node.Params != null)
            {
                foreach (StoredParam param in node.Params)
                {
                    double number;
                    if (double.TryParse(param.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        paramObject.AddReportParam(param.Name, number);
                    }
                    else
                    {
                        paramObject.AddReportParam(param.Name, param.Value);
                    }
                }
            }
            if (node.SubComponents != null)
            {
                foreach (StoredNode subNode in node.SubComponents)
                {
                    paramObject.SubComponents.Add(ToParamObject(subNode));
                }
            }
            return paramObject;
        }

        private class StoredSpectrum
        {
            public string Title { get; set; }
            public DateTime Time { get; set; }
            public List<double> Wavelengths { get; set; }
            public List<double> Absorbances { get; set; }
            public UVCollectStatus CollectStatus { get; set; }
        }

        private class StoredNode
        {
            public List<StoredParam> Params { get; set; }
            public List<StoredNode> SubComponents { get; set; }
        }

        private class StoredParam
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }
    }
}
