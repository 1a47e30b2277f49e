namespace Autodesk.Aec.Building.Piping.DatabaseServices
{
    /// <summary>
    /// Slope format for displaying slopes.
    /// </summary>
    public enum Format
    {
        /// <summary>
        /// Explicit values keep each format's number fixed; reordering members must not renumber
        /// them.
        /// </summary>
        Angle = 0,
        Percentage45 = 1,
        Percentage90 = 2,
        RiseRunFraction = 3,
        ConstRise = 4,
        ConstRun = 5,
        ConstRunFracRise = 6,
    }
}
