/*
 * Covers string helpers used around measurement data: parsing custom and chemometric method
 * parameter text, mapping unit enums and application codes to display text, and the checksum,
 * version and comment handling of SQL export text. File-based checks write to a temporary file and
 * delete it in a finally block, so each test cleans up even when an assertion fails.
 */
using System.IO;
using DataStorage.SharedObjects;
using DataStorage.SharedObjects_S;
using NDO.Resources;
using Xunit;

namespace DataStorage.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void MethodParameterStringsAreRead()
        {
            // FormulaList is a nested list of objects inside the same text, and NgUl is parsed
            // into the enum value.
            CustomMethodParametersInfo custom = MeasurementTableRowProcessor.GetCustomMethodParametersInfo(
                "{MethodName:Custom A,ResultName:Conc,ResultUnits:NgUl,FormulaList:[{EquationName:Ratio,Equation:A260/A280}]}");
            ChemometricMethodParametersInfo chemometric = MeasurementTableRowProcessor.GetChemometricMethodParametersInfo(
                "{MethodName:Mix,QuantComponentList:[{ComponentName:DNA},{ComponentName:Protein}]}");

            Assert.Equal(("Custom A", "Conc", CustomMethodUnitsEnum.NgUl, "Ratio"),
                (custom.MethodName, custom.ResultName, custom.ResultUnits, custom.FormulaList[0].EquationName));
            // MeasurementStartWavelength is not in the text, yet the parsed object carries 220.
            Assert.Equal(("Mix", "Protein", 220d), (chemometric.MethodName, chemometric.QuantComponentList[1].ComponentName, chemometric.MeasurementStartWavelength));
            // Both empty and null input give null rather than an empty parameters object.
            Assert.Null(MeasurementTableRowProcessor.GetCustomMethodParametersInfo(""));
            Assert.Null(MeasurementTableRowProcessor.GetChemometricMethodParametersInfo(null));
        }

        [Fact]
        public void UnitsMapToDisplayText()
        {
            Assert.Equal("ng/µL", MeasurementTableRowProcessor.GetCustomMethodUnitsEnumString(CustomMethodUnitsEnum.NgUl));
            Assert.Equal("IU", MeasurementTableRowProcessor.GetCustomMethodUnitsEnumString(CustomMethodUnitsEnum.Iu));
            // A value outside the enum maps to an empty string rather than throwing.
            Assert.Equal("", MeasurementTableRowProcessor.GetCustomMethodUnitsEnumString((CustomMethodUnitsEnum)99));
            Assert.Equal(NDOStrings.strMoleWeightUnitsKiloDaltons, MeasurementTableRowProcessor.GetMoleWeightUnitsEnumString(MoleWeightUnitsEnum.KiloDaltons));
            Assert.Equal("", MeasurementTableRowProcessor.GetMoleWeightUnitsEnumString((MoleWeightUnitsEnum)7));
        }

        [Fact]
        public void ApplicationCodesMapToDisplayNames()
        {
            // The input codes are written in mixed and lower case, and the display name can be
            // fixed text or an NDOStrings resource.
            Assert.Equal("dsDNA", StringUtils.GetActualApplicationTypeName("DSdna"));
            Assert.Equal(NDOStrings.AppProteinPierce660, StringUtils.GetActualApplicationTypeName("ProteinPierce660nm"));
            Assert.Equal(NDOStrings.AppCameraDiagnostics, StringUtils.GetActualApplicationTypeName("diagnosticscamera"));
            // Null passes through as null, while an unmapped code such as Kinetics gives an empty
            // string.
            Assert.Null(StringUtils.GetActualApplicationTypeName(null));
            Assert.Equal("", StringUtils.GetActualApplicationTypeName("Kinetics"));
        }

        [Fact]
        public void ChecksumOfAnExportedFileIsChecked()
        {
            string fileName = Path.GetTempFileName();
            try
            {
                // AddSQLChecksum puts a #Checksum line in front of the text, and the expected
                // value is fixed for this exact input.
                string exported = DatabaseUtilities.AddSQLChecksum("#Version:3\r\nINSERT INTO t VALUES (1);\r\n");
                Assert.StartsWith("#Checksum:39\r\n", exported);
                File.WriteAllText(fileName, exported);
                Assert.True(DatabaseUtilities.IsSQLChecksumValid(fileName));

                // Changing one value after the checksum was written makes validation fail.
                File.WriteAllText(fileName, exported.Replace("(1)", "(12)"));
                Assert.False(DatabaseUtilities.IsSQLChecksumValid(fileName));

                // A file with no checksum line at all is accepted as valid.
                File.WriteAllText(fileName, "no checksum line");
                Assert.True(DatabaseUtilities.IsSQLChecksumValid(fileName));
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Only lines of the exact form #Version:n count, and a checksum line before one is
        /// skipped. With two version lines the first decides: 3 against database 4 is older. "#
        /// Version 3" matches nothing, so that status is unknown.
        /// </summary>
        [Theory]
        [InlineData("#Checksum:10\r\n#Version:3\r\ndata", 3, DatabaseUtilities.VersionStatus.VersionOk)]
        [InlineData("#Version:3\r\n#Version:9", 4, DatabaseUtilities.VersionStatus.VersionOlder)]
        [InlineData("#Version:3", 2, DatabaseUtilities.VersionStatus.VersionNewer)]
        [InlineData("data\r\n# Version 3", 3, DatabaseUtilities.VersionStatus.VersionUnknown)]
        public void ImportVersionIsComparedWithTheDatabase(string fileData, int databaseVersion, DatabaseUtilities.VersionStatus expected)
        {
            string fileName = Path.GetTempFileName();
            try
            {
                File.WriteAllText(fileName, fileData);
                // The string and file variants must agree on every case.
                Assert.Equal(expected, DatabaseUtilities.CheckImportDataVersion(fileData, databaseVersion));
                Assert.Equal(expected, DatabaseUtilities.CheckImportDataVersionAgainstFile(fileName, databaseVersion));
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void StripCommentsEmptiesCommentAndQuantMethodLines()
        {
            // Lines starting with # or quantmethod: become empty but keep their line breaks, so
            // the line count stays the same. A # later in a line is left alone.
            Assert.Equal("\r\n\r\nINSERT 1;\r\n data #kept",
                DatabaseUtilities.StripComments("#Checksum:30\r\nquantmethod:abc\r\nINSERT 1;\r\n data #kept"));
        }
    }
}
