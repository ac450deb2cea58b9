/*
 * Extends the shared sample record with a method parameter set and a list of named component
 * results. AddResult keeps that list keyed by name, overwriting a match or appending a new entry
 * and creating the list on first use.
 */
using System.Collections.Generic;

namespace DataStorage.SharedObjects
{
    public class ChemometricMethodDataInfo : BaseAppDataInfo
    {
        public ChemometricMethodParametersInfo MethodParametersInfo { get; set; }
        public List<ComponentInfo> QuantComponentResultsList { get; set; }

        /// <summary>
        /// Names are compared exactly and case-sensitively, and the loop does not stop at the first
        /// hit, so two entries named "X" both receive the new value.
        /// </summary>
        public void AddResult(string resultName, double result)
        {
            bool found = false;

            if (QuantComponentResultsList != null && QuantComponentResultsList.Count > 0)
            {
                foreach(ComponentInfo comp in QuantComponentResultsList)
                {
                    if (comp.ComponentName == resultName)
                    {
                        comp.Result = result;
                        found = true;
                    }
                }
            }

            if (!found)
            {
                ComponentInfo newComp = new ComponentInfo { ComponentName = resultName, Result = result };

                // The list is null when the object was built without setting it, so it is created
                // here before the first append.
                if (QuantComponentResultsList == null)
                {
                    QuantComponentResultsList = new List<ComponentInfo>();
                }

                QuantComponentResultsList.Add(newComp);
            }
        }
    }
}
