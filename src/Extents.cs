using System;

/**
Extents of a region in space.  Utility for reporting extents of point sets
and of bounded regions in Cartesians coordinates.
*/
public class Extents
{
    /// <summary>
    /// The six bounds mean something only while active is true; absorb never reads the bounds of an
    /// inactive instance.
    /// </summary>
    public double xMin;
    public double xMax;
    public double yMin;
    public double yMax;
    public double zMin;
    public double zMax;
    public bool active;

    /**
    Default constructor constructs inactive extents
    */
    public Extents()
    {
        active = false;
    }

    /**
    Constructs an active cubical extent centered at the Cartesian origin.
    @param  inscribedRadius: Half the side of the cube.
    */
    public Extents(double inscribedRadius)
    {
        // Example: a radius of 2 gives -2 to 2 on every axis, a cube of side 4.
        xMin = -inscribedRadius;
        xMax =  inscribedRadius;

        yMin = -inscribedRadius;
        yMax =  inscribedRadius;

        zMin = -inscribedRadius;
        zMax =  inscribedRadius;

        active = true;
    }

    /**
    Constructs an active cubical extent with supplied center point.
    @param  point:  Center of the cube.
    @param  inscribedRadius: Half the side of the cube.
    */
    public Extents(XYZ point, double inscribedRadius)
    {
        xMin = point.x - inscribedRadius;
        xMax = point.x + inscribedRadius;

        yMin = point.y - inscribedRadius;
        yMax = point.y + inscribedRadius;

        zMin = point.z - inscribedRadius;
        zMax = point.z + inscribedRadius;

        active = true;
    }

    /**
    Combines current extents with other extents.  If the current extents are inactive, they take the other's bounds.
    @param  other:  Extents to combine with (absorb) current extents.
    */
    public void absorb(Extents other)
    {
        // An inactive other adds nothing, so absorbing a default-constructed Extents leaves this
        // one unchanged.
        if (!other.active)
            return;
        if (active)
        {
            if (other.xMin < xMin) xMin = other.xMin;
            if (other.xMax > xMax) xMax = other.xMax;
            if (other.yMin < yMin) yMin = other.yMin;
            if (other.yMax > yMax) yMax = other.yMax;
            if (other.zMin < zMin) zMin = other.zMin;
            if (other.zMax > zMax) zMax = other.zMax;
        }
        else
        {
            // Bounds are copied, not compared, because the unset bounds are zero and would wrongly
            // stay. Absorbing x from 5 to 7 by comparison would give 0 to 7.
            xMin = other.xMin;
            xMax = other.xMax;
            yMin = other.yMin;
            yMax = other.yMax;
            zMin = other.zMin;
            zMax = other.zMax;
            active = true;
        }
    }

    /**
    Combines current extents with a point.
    @param  point:  Point to combine with (absorb) current extents.
    */
    public void absorb(XYZ point)
    {
        if (active)
        {
            if (point.x < xMin) xMin = point.x;
            if (point.x > xMax) xMax = point.x;
            if (point.y < yMin) yMin = point.y;
            if (point.y > yMax) yMax = point.y;
            if (point.z < zMin) zMin = point.z;
            if (point.z > zMax) zMax = point.z;
        }
        else
        {
            // The first point gives a box with min equal to max on every axis, so isZeroVolume
            // stays true until points differ on all three axes.
            xMin = point.x;
            xMax = point.x;
            yMin = point.y;
            yMax = point.y;
            zMin = point.z;
            zMax = point.z;
            active = true;
        }
    }

    /// <summary>
    /// True if any axis has no width, such as points that all lie at z = 0. This does not check
    /// active, so a default instance reports true.
    /// </summary>
    public bool isZeroVolume()
    {
        return (xMin == xMax || yMin == yMax || zMin == zMax);
    }
}
