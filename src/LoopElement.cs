/*
 * Holds radius, altitude and winding values together as a plain struct.
 */
namespace BiotSavart
{
    internal struct LoopElement
    {
        public double radius;
        public double altitude;
        public double winding;
    }
}
