/*
 * Carries the outcome of a pedestal image check as plain settable properties with no logic. It
 * holds pixel measurements such as offset, clear column diameter and blob area, float quality
 * factors, a string completion code, a detected pathlength, and background and edge statistics. It
 * also holds paired Min and Max values for sharpness, background quality, background exposure and
 * edge count. Every property starts at its type's default, so CompletionCode is null until it is
 * set.
 */
using System;

namespace DataStorage.SharedObjects
{
    public class PedestalImageCheckResultInfo
    {
        public Int32 OffCenterOffsetPix { get; set; }
        public Int32 ClearColumnDiamPix { get; set; }
        public float SymmetryCoefficient { get; set; }
        public float LightScatterFactor { get; set; }
        public float BubblenessFactor { get; set; }
        public Int32 DetectedBlobAreaPix { get; set; }
        public Int32 AverageRoiIntensity { get; set; }
        public float Sharpness { get; set; }
        public String CompletionCode { get; set; }
        public Int32 DetectedPathlength { get; set; }
        public float LightScatterBackgroundStdDev { get; set; }
        public Int32 MaxFiltRingRad { get; set; }
        public Int32 MinFiltRingRad { get; set; }
        public Int32 GrayscaleBackgroundAverage { get; set; }
        public float GrayscaleBackgroundStdDev { get; set; }
        public Int32 NumberOfDetectedHorizontalEdges { get; set; }
        public float SharpnessMin { get; set; }
        public float SharpnessMax { get; set; }
        public float BackgroundQualityMin { get; set; }
        public float BackgroundQualityMax { get; set; }
        public Int32 BackgroundExposureMin { get; set; }
        public Int32 BackgroundExposureMax { get; set; }
        public Int32 EdgeMin { get; set; }
        public Int32 EdgeMax { get; set; }
    }
}
