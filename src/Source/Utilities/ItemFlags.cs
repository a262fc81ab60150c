/*
 * Lists menu item flag values. mfUnchecked, mfString and mfByCommand all share 0, so they cannot
 * be told apart once stored.
 */
namespace BiotSavart.Source.Utilities
{
    public enum ItemFlags
    {
        mfUnchecked = 0,
        mfString = 0,
        mfDisabled = 2,
        mfGrayed = 1,
        mfChecked = 8,
        mfPopup = 16,
        mfBarBreak = 32,
        mfBreak = 64,
        mfByPosition = 1024,
        mfByCommand = 0,
        mfSeparator = 2048,
    }
}
