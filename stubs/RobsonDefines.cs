// Stand-in for the outside library RobsonDefines: a dye's name and concentration unit, as stored in
// the workflow arguments "dye1" and "dye2".
namespace RobsonDefines
{
    public class DyeInfo
    {
        public string Name { get; set; }
        public string Unit { get; set; }
    }
}
