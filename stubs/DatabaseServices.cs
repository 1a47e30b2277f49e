// Stand-in for the host CAD program: the managed base classes and enums that the pipe wrappers
// derive from and take, with no members beyond the wrapper constructor that they call.
using System;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Aec
{
    /// <summary>
    /// Units for the run, rise and angle of a slope format.
    /// </summary>
    public enum BuiltInUnit
    {
        Millimeter = 0,
        Meter = 1,
        Inch = 2,
        Foot = 3,
        Degree = 4,
        Radian = 5,
    }
}

namespace Autodesk.Aec.DatabaseServices
{
    public class ImpObject : RXObject
    {
        protected ImpObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class Dictionary : RXObject
    {
        protected Dictionary(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}

namespace Autodesk.Aec.Building.ApplicationServices
{
    public class BuildingCommonDBVariables : RXObject
    {
        protected BuildingCommonDBVariables(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}

namespace Autodesk.Aec.Building.DatabaseServices
{
    [Wrapper("AecbDbSegment")]
    public class Segment : RXObject
    {
        protected internal Segment(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    [Wrapper("AecbDbFitting")]
    public class Fitting : RXObject
    {
        protected internal Fitting(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    [Wrapper("AecbDbMultiSegment")]
    public class MultiSegment : RXObject
    {
        protected internal MultiSegment(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class SegmentStyle : RXObject
    {
        protected SegmentStyle(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class FittingStyle : RXObject
    {
        protected FittingStyle(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class MultiSegmentStyle : RXObject
    {
        protected MultiSegmentStyle(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class SystemDefinition : RXObject
    {
        protected SystemDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class DictionaryRecord : RXObject
    {
        protected DictionaryRecord(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class MultiViewPartBaseDefinition : RXObject
    {
        protected MultiViewPartBaseDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class PartCatalogPreferenceDefinition : RXObject
    {
        protected PartCatalogPreferenceDefinition(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    /// <summary>
    /// Wraps a native slope format; not an RXObject, so it is opened through its own Create.
    /// </summary>
    public class SlopeFormat : DisposableWrapper
    {
        protected SlopeFormat(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        public static SlopeFormat Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            return unmanagedPointer == IntPtr.Zero ? null : new SlopeFormat(unmanagedPointer, autoDelete);
        }
    }

    /// <summary>
    /// The numbers match AecbEnums.ConnectionType: the wrappers cast between the two by number.
    /// </summary>
    public enum ConnectionType
    {
        Undefined = 0,
        Plain = 1,
        ThreadedMale = 2,
        ThreadedFemale = 3,
        Spigot = 4,
        Hub = 5,
    }

    public enum RoutingMode
    {
        Spline = 0,
        Segmented = 1,
    }

    public enum BuiltInPattern
    {
        Continuous = 0,
        Wave = 1,
        Zigzag = 2,
    }
}
