// Stand-in for the outside library DataVectorOperations: reads a value off a data vector.
using System.Collections.Generic;
using DataVectorInterfaces;

namespace DataVectorOperations
{
    public static class VectorTools
    {
        /// <summary>
        /// y is the absorbance at wavelength x: the point's own value where x is one of the
        /// wavelengths, linear interpolation between the two neighbouring points otherwise, and NaN
        /// outside the spectrum's range. Returns whether x lay in range.
        /// </summary>
        public static bool ExtractElement(IDataVector dv, double x, out double y)
        {
            IList<double> wavelengths = dv.Wavelengths;
            IList<double> absorbances = dv.Absorbances;
            for (int index = 0; index < wavelengths.Count; index++)
            {
                if (wavelengths[index] == x)
                {
                    y = absorbances[index];
                    return true;
                }
                if (index > 0 && (x - wavelengths[index - 1]) * (x - wavelengths[index]) < 0d)
                {
                    double fraction = (x - wavelengths[index - 1]) / (wavelengths[index] - wavelengths[index - 1]);
                    y = absorbances[index - 1] + fraction * (absorbances[index] - absorbances[index - 1]);
                    return true;
                }
            }
            y = double.NaN;
            return false;
        }
    }
}
