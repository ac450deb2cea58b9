/*
 * Builds a blank row and a nucleic acid sample row by hand, in the stored blob layout, passes each
 * to MeasurementTableRowProcessor.GetNucleicAcidDataInfo and prints one line per result. In each
 * blob, IDataVector holds the JSV spectrum, quant holds the results tree, WorkflowArgs holds the
 * workflow arguments, and each WibAnalysisResults_ key holds one WibAnalysisResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DataStorage.Schema;
using DataStorage.SharedObjects;

namespace ReadMeasurement
{
    /// <summary>
    /// Builds a blank row and a nucleic acid sample row as they are stored, reads both and prints
    /// their results.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Guid blankId = Guid.NewGuid();
            MeasurementTableRow blank = new MeasurementTableRow
            {
                Id = blankId,
                MeasurementType = "Blank",
                Blob = new Dictionary<string, object>
                {
                    { "IDataVector", "{Title:Blank,Time:2026-03-01T09:58:00Z,Wavelengths:[230,260,280,340],Absorbances:[0.001,0,0.001,0]," +
                        "CollectStatus:{BaselineWL1:340,BaselineValue1:0,ActualPathlength1:1,SamplingDeviceName:Pedestal}}" },
                    { "WibAnalysisResults_BadBlank", new WibAnalysisResult { HelpStatus = "Good" } }
                }
            };
            // BlankId holds the Id of the blank built above, which links the two rows. The quant
            // tree has one branch whose children each hold one named result. The stored 1.88 is
            // 1.5 / 0.8 rounded.
            MeasurementTableRow sample = new MeasurementTableRow
            {
                Id = Guid.NewGuid(),
                BlankId = blankId,
                MeasurementType = "Sample",
                Blob = new Dictionary<string, object>
                {
                    { "IDataVector", "{Title:Sample 1,Time:2026-03-01T10:00:00Z,Wavelengths:[230,260,280,340],Absorbances:[0.91,1.52,0.82,0.02]," +
                        "CollectStatus:{BaselineWL1:340,BaselineValue1:0.02,ActualPathlength1:1,SamplingDeviceName:Pedestal}}" },
                    { "quant", "{SubComponents:[{SubComponents:[{Params:[{Name:Nucleic Acid,Value:75}]},{Params:[{Name:A260,Value:1.5}]}," +
                        "{Params:[{Name:A280,Value:0.8}]},{Params:[{Name:260/280,Value:1.88}]},{Params:[{Name:260/230,Value:1.69}]}]}]}" },
                    { "WorkflowArgs", "{sampletype:dsDNA}" },
                    { "WibAnalysisResults_Purity_260_230", new WibAnalysisResult { HelpStatus = "WarningBelowLimit" } },
                    { "WibAnalysisResults_Purity_260_280", new WibAnalysisResult { HelpStatus = "Good" } }
                }
            };

            NucleicAcidDataInfo sampleInfo = MeasurementTableRowProcessor.GetNucleicAcidDataInfo(sample);
            // Passes the sample type, which the tests expect to come from the sampletype workflow
            // argument, here dsDNA.
            Console.WriteLine("Application: " + StringUtils.GetActualApplicationTypeName(sampleInfo.ApplicationSubType));
            // The true argument matters for a blank row: the tests expect a blank read without it
            // to come back with no data vector.
            Print(MeasurementTableRowProcessor.GetNucleicAcidDataInfo(blank, true));
            Print(sampleInfo);
        }

        private static void Print(NucleicAcidDataInfo info)
        {
            // The invariant culture keeps a dot as the decimal sign in the numbers. SampleTime is
            // already text, which the tests expect in local time, so it keeps the machine's own
            // format. A null WIB status prints as a dash.
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "{0} | {1} | {2} ng/µL | A260 {3} | A280 {4} | 260/280 {5} | 260/230 {6} | WIB {7}",
                info.SampleName, info.SampleTime, info.AvgConc, info.AvgA260, info.AvgA280, info.AvgA260280, info.AvgA260230, info.WibAnalysisStatus ?? "-"));
        }
    }
}
