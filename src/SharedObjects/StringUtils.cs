/*
 * Maps an application type key to a display string taken from the NDOStrings resources. The key is
 * upper-cased with the invariant culture and tested for full equality against each known key in
 * one if-else chain, with each known key upper-cased the same way. Matching therefore ignores case
 * but not spelling or surrounding whitespace. The keys cover nucleic acid, protein, protein
 * subtype, A205 method, OD600 and diagnostics types.
 */
using System;
using NDO.Resources;

namespace DataStorage.SharedObjects
{
    public static class StringUtils
    {

        /// <summary>
        /// For input "dsdna" or "DSDNA", the key becomes "DSDNA", which equals
        /// "dsDNA".ToUpperInvariant(), so the method returns NDOStrings.AppdsDNA.
        /// </summary>
        public static String GetActualApplicationTypeName(String appType)
        {
            // A null key returns null here, because the ToUpperInvariant call below would throw a
            // NullReferenceException on null.
            if (appType == null)
            {
                return null;
            }

            // Starts as the empty string, so a key that matches none of the branches comes back as
            // the empty string rather than null.
            String actualValue = "";
            // Because the parameter itself is reassigned, every comparison below and the final
            // fallback see the upper-cased form.
            appType = appType.ToUpperInvariant();
            // Keys that share a prefix, such as ProteinA205 and ProteinA205Method31, cannot
            // collide because each test is full equality, so the order of the branches does not
            // change the result.
            if (appType == "dsDNA".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppdsDNA;
            }
            else if (appType == "ssDNA".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppssDNA;
            }
            else if (appType == "MicroArray".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppMicroArray;
            }
            else if (appType == "RNA".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppRNA;
            }
            else if (appType == "CustomNucleic".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppCustomDNA;
            }
            else if (appType == "oRNA".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppOligoRNA;
            }
            else if (appType == "oDNA".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppOligoDNA;
            }
            else if (appType == "ProteinA280".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinA280;
            }
            else if (appType == "Abs".ToUpperInvariant())
            {
                // From this branch through OtherProteinE1, the keys return ProteinType resources
                // instead of App ones, but they share the same chain and return path.
                actualValue = NDOStrings.ProteinType1Abs;
            }
            else if (appType == "Bsa".ToUpperInvariant())
            {
                actualValue = NDOStrings.ProteinTypeBSA;
            }
            else if (appType == "LgG".ToUpperInvariant())
            {
                actualValue = NDOStrings.ProteinTypeIgG;
            }
            else if (appType == "Lysozyme".ToUpperInvariant())
            {
                actualValue = NDOStrings.ProteinTypeLysozyme;
            }
            else if (appType == "OtherProteinEmw".ToUpperInvariant())
            {
                actualValue = NDOStrings.ProteinTypeEMW;
            }
            else if (appType == "OtherProteinE1".ToUpperInvariant())
            {
                actualValue = NDOStrings.ProteinTypeE;
            }
            else if (appType == "ProteinsAndLabels".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinsLabels;
            }
            else if (appType == "ProteinBCA".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinBCA;
            }
            else if (appType == "ProteinLowry".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinLowry;
            }
            else if (appType == "ProteinBradford".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinBradford;
            }
            else if (appType == "ProteinPierce660nm".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinPierce660;
            }
            else if (appType == "ProteinA205".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppProteinA205;
            }
            else if (appType == "ProteinA205Method31".ToUpperInvariant())
            {
                actualValue = NDOStrings.A205Method31;
            }
            else if (appType == "ProteinA205MethodScopes".ToUpperInvariant())
            {
                actualValue = NDOStrings.A205MethodScopes;
            }
            else if (appType == "ProteinA205MethodOther".ToUpperInvariant())
            {
                actualValue = NDOStrings.A205MethodOther;
            }
            else if (appType == "Od600".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppOD600;
            }
            else if (appType == "Diagnostics".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppDiagnostics;
            }
            else if (appType == "DiagnosticsIntensityCheck".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppIntensityCheck;
            }
            else if (appType == "DiagnosticsPV".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppPerformanceVerification;
            }
            else if (appType == "DiagnosticsCamera".ToUpperInvariant())
            {
                actualValue = NDOStrings.AppCameraDiagnostics;
            }

            //if there are any other application types the strings file must be updated as well as above

            
            if (actualValue == null)
            {
                // Runs only when a matched resource property itself yields null; the key is then
                // returned upper-cased, for example "RNA" for the input "rna".
                actualValue = appType;
            }

            return actualValue;
        }
    }
}
