/*
 * Holds a supply's name and its current as two text fields.
 */
namespace BiotSavart.Editor
{
    public class CurrentInfoidStrings
    {
        public string name;
        public string current;
    }  // class CurrentInfoidStrings
}
