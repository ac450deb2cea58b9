/*
 * Holds a named equation as text together with its units.
 */
namespace DataStorage.SharedObjects
{
    public class EquationInfo
    {
        public string EquationName { get; set; }
        public string Equation { get; set; }
        public string Units { get; set; }
    }
}
