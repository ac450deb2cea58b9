/*
 * Holds deconvolution results: averages and a spectrum for the pure component, plus one entry per
 * impurity with name, concentration, confidence text and spectrum. The constructor creates the
 * empty impurity list and starts the purity confidence at -1.
 */
using System.Collections.Generic;
using DataVectorInterfaces;

namespace DataStorage.SharedObjects
{
    public class DeconDataInfo
    {
        public DeconDataInfo()
        {
            Impurities = new List<DeconImpurity>();
            // Starts at -1 rather than the default 0; the pure record's confidence is a double,
            // while each impurity's is a string.
            PurityConfidenceLevel = -1;
        }

        public double PureAvrConc { get; set; }
        public double PureAvrA260280 { get; set; }
        public double PureAvrA260230 { get; set; }
        public double PurityConfidenceLevel { get; set; }
        public IDataVector PureSpectrum { get; set; }

        /// <summary>
        /// The private setter means impurities are added to the list made in the constructor.
        /// </summary>
        public List<DeconImpurity> Impurities { get; private set; }
    }

    public class DeconImpurity
    {
        public string ImpurityComponentName { get; set; }
        public double ImpurityConcentration { get; set; }
        public string ImpurityConfidenceLevel { get; set; }
        public IDataVector ImpuritySpectrum { get; set; }
    }
}
