/// <summary>
/// Defines plain point, size and rectangle structs of doubles; a rectangle is an origin point plus
/// a size.
/// </summary>
public struct UBCPOINT
{
    public double x;
    public double y;
}

public struct UBCSIZE
{
    public double width;
    public double height;
}

public struct UBCRECT
{
    public UBCPOINT origin;
    public UBCSIZE size;
}
