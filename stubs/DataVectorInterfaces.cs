// Stand-in for the outside library DataVectorInterfaces: the interfaces of a data vector (a
// spectrum), of a reportable result tree and of a list of named parameter objects.
using System;
using System.Collections.Generic;

namespace DataVectorInterfaces
{
    /// <summary>
    /// A spectrum: title, time and points, Wavelengths[i] paired with Absorbances[i].
    /// </summary>
    public interface IDataVector
    {
        string Title { get; set; }
        DateTime Time { get; set; }
        IList<double> Wavelengths { get; }
        IList<double> Absorbances { get; }
    }

    /// <summary>
    /// A node of a result tree: its own report parameters, by index, and its sub-components.
    /// </summary>
    public interface IReportable
    {
        IList<IReportable> SubComponents { get; }
        int GetReportParamCount();
        Type GetReportParamType(int index);
        string GetReportParamName(int index);
        object GetReportParamValue(int index);
    }

    public interface IParamObjectList
    {
        /// <summary>
        /// The sub-component whose type's full name is the given name, or null.
        /// </summary>
        IReportable GetParamObjectByName(string name);
    }
}
