/*
 * Lists two packing choices, square and hex, numbered from 1.
 */
namespace BiotSavart
{
    internal enum PackingType
    {
        PACKING_SQUARE = 1,
        PACKING_HEX = 2,
    }
}
