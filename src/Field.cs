/*
 * Bundles three XYZ vectors and one XYZTensor into a single value.
 */
namespace BiotSavart
{
    public struct Field
    {
        public XYZ A;
        public XYZ B;
        public XYZ P;
        public XYZTensor C;
    }
}
