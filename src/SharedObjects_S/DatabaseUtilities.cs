/*
 * Static helpers for text data files. They add and verify a length header, compare a version
 * header with the current database version, and drop header and method lines. AddSQLChecksum
 * prefixes "#Checksum:<length>" and CRLF, where the length counts only the text after the header.
 * IsSQLChecksumValid removes that line again and compares lengths. StripComments removes every
 * line starting with "#", so run the version and length checks on the text before stripping it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DataStorage.SharedObjects_S
{
    public static class DatabaseUtilities
    {
        /// <summary>
        /// The value is the character count, not a hash: a 1200-character body gets the first line
        /// "#Checksum:1200" followed by CRLF.
        /// </summary>
        public static string AddSQLChecksum(string filedata)
        {
            int strLen = filedata.Length;        
            filedata = "#Checksum:" + strLen.ToString(CultureInfo.InvariantCulture) + "\r\n" + filedata;  
            return filedata;
        }

        public static bool IsSQLChecksumValid(string fileName)
        {
            string strFileData = System.IO.File.ReadAllText(fileName, Encoding.UTF8);
            int nActualChecksum = 0;
            StringReader sReader = new StringReader(strFileData);
            string strLine = sReader.ReadLine();
            while(strLine != null)
            {
                // Only the first line starting with "#Checksum" is used; the loop stops once it is
                // found.
                if (strLine.StartsWith("#Checksum"))
                {
                    // The text after the first colon must parse as an int, or int.Parse throws; a
                    // line with no colon throws when index 1 is read.
                    nActualChecksum =  int.Parse(strLine.Split(new char[] { ':' })[1]);
                    // Removing the header and its CRLF gives back the text as it was before
                    // AddSQLChecksum, so its length can be compared with the stored count.
                    strFileData = strFileData.Replace(strLine + "\r\n","");
                    break;
                }
                strLine = sReader.ReadLine();
            }    
            int nOrigLen = strFileData.Length; 

            // With no header, or a header value of 0, the count stays 0 and the file is accepted
            // without a length check.
            if (nActualChecksum == 0)
            {
                return true;
            }

            // For example, a header of 1200 passes only if 1200 characters remain after the header
            // line is removed; 1199 returns false.
            if (nOrigLen != nActualChecksum)
            {
                return false;
            }

            return true;
        }

        public enum VersionStatus
        {
            VersionUnknown = -1,
            VersionOk = 0,
            VersionOlder = 1,
            VersionNewer = 2,
        }

        /// <summary>
        /// Reads the whole file as UTF-8 and passes its text to CheckImportDataVersion.
        /// </summary>
        public static VersionStatus CheckImportDataVersionAgainstFile(string filepath, int currentDatabaseVersion)
        {
            string strFileData = System.IO.File.ReadAllText(filepath, Encoding.UTF8);
            return CheckImportDataVersion(strFileData, currentDatabaseVersion);
        }

        public static VersionStatus CheckImportDataVersion(string filedata, int currentDatabaseVersion)
        {
            // Stays VersionUnknown when no line starts with "#Version".
            var error = VersionStatus.VersionUnknown;  
                
            StringReader sReader = new StringReader(filedata);
            string strLine = sReader.ReadLine();
            while (strLine != null)
            {
                if (strLine.StartsWith("#Version"))
                {
                    // "#Version:7" becomes "Version:7" and then 7; only the first such line is
                    // read, and text after the colon that is not a number throws.
                    int version = Int32.Parse(strLine.Replace("#", "").Split(new char[] { ':' })[1]);
                    if (version == currentDatabaseVersion)
                    {
                        error = VersionStatus.VersionOk;
                        break;
                    }
                    else if (version < currentDatabaseVersion)
                    {
                        error = VersionStatus.VersionOlder;
                        break;
                    }
                    else if (version > currentDatabaseVersion)
                    {
                        error = VersionStatus.VersionNewer;
                        break;
                    }
                    else
                    {
                        error = VersionStatus.VersionUnknown;
                        break;
                    }
                }
                strLine = sReader.ReadLine();
            }
            return error;
        }

        /// <summary>
        /// First collects every whole line starting with "#" or "quantmethod:", then removes each
        /// collected text from the full data.
        /// </summary>
        public static string StripComments(string filedata)
        {
            var reader = new StringReader(filedata);

            var matchedList = new List<string>();
            string strLine = reader.ReadLine();
            while (strLine != null)
            {
                if (strLine.StartsWith("#"))
                {
                    // comment found, remove it
                    matchedList.Add(strLine);
                }
                else if (strLine.StartsWith("quantmethod:"))
                {
                    matchedList.Add(strLine);
                }
                strLine = reader.ReadLine();
            }

            foreach (string match in matchedList)
            {
                // Replace removes only the line text, so its line break stays behind as a blank
                // line: "#Version:7\r\nINSERT" becomes "\r\nINSERT". The same text is also removed
                // wherever else it occurs in the data.
                filedata = filedata.Replace(match, "");
            }

            return filedata;
        }
    }
}
