/*
 * Holds a kinetics method definition: measurement range, result label, the wavelengths to monitor,
 * time units and a list of stages. The constructor creates empty wavelength and stage lists and
 * sets the time units to seconds, so a new instance can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using DataStorage.SharedObjects;

namespace DataStorage.SharedObjects_S
{
    public class KineticsMethodParametersInfo
    {
        public KineticsMethodParametersInfo()
        {
            WavelengthsToMonitor = new List<double>();
            Stages = new List<KineticsStage>();
            TimeUnits = TimeUnitsEnum.Seconds;
        }

        public bool IsValid { get; set; }
        public Guid MethodGroupDataId { get; set; }       
        public string MethodName { get; set; }
        public string MethodDescription { get; set; }
        /// <summary>
        /// The range enum and the start and end wavelengths are separate fields that are set
        /// independently.
        /// </summary>
        public MeasurementRangeEnum MeasurementRange { get; set; }
        public double MeasurementStartWavelength { get; set; }
        public double MeasurementEndWavelength { get; set; }
        public string ResultLabel { get; set; }
        public List<double> WavelengthsToMonitor { get; set; }
        public TimeUnitsEnum TimeUnits { get; set; }
        /// <summary>
        /// The setter is public, so a caller can replace the list made in the constructor or set it
        /// to null.
        /// </summary>
        public List<KineticsStage> Stages { get; set; }
    }
}
