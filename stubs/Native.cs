// Stand-in for the host CAD program: its native pipe core. A native object is a plain managed
// object reached through a GCHandle, so each one keeps one pointer for its whole life; the host's
// part (tests, example) makes them with the Native* classes below and reads their state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.Aec;
using Autodesk.Aec.Building.Piping.DatabaseServices;

/// <summary>
/// A native object of a named class.
/// </summary>
public class NativeObject
{
    private readonly GCHandle m_handle;

    public NativeObject(string className)
    {
        ClassName = className;
        m_handle = GCHandle.Alloc(this);
    }

    public string ClassName { get; }

    public IntPtr Pointer
    {
        get { return GCHandle.ToIntPtr(m_handle); }
    }

    /// <summary>
    /// Set once an auto-deleting wrapper has deleted this object.
    /// </summary>
    public bool Deleted { get; private set; }

    internal void Delete()
    {
        Deleted = true;
    }

    public static NativeObject From(IntPtr pointer)
    {
        return (NativeObject)GCHandle.FromIntPtr(pointer).Target;
    }

    internal static unsafe T From<T>(void* pointer) where T : NativeObject
    {
        return (T)From((IntPtr)pointer);
    }
}

/// <summary>
/// A segment, fitting, multi-segment or pipe object, with its geometry.
/// </summary>
public class NativeCurve : NativeObject
{
    public NativeCurve(string className, params (double X, double Y, double Z)[] points)
        : base(className)
    {
        Points = points;
    }

    public (double X, double Y, double Z)[] Points { get; internal set; }
}

public class NativeRoutingPreferenceItem : NativeObject
{
    public NativeRoutingPreferenceItem(string description, double minimumSize, double maximumSize)
        : base("AecbPartRoutingPreferenceItem")
    {
        Description = description;
        MinimumSize = minimumSize;
        MaximumSize = maximumSize;
        Text = Marshal.StringToHGlobalUni(description);
    }

    public string Description { get; }
    public double MinimumSize { get; }
    public double MaximumSize { get; }

    /// <summary>
    /// The description as native, zero-terminated text.
    /// </summary>
    internal IntPtr Text { get; }
}

/// <summary>
/// A routing preferences definition (or a pipe routing preferences style): the items it owns, in
/// order.
/// </summary>
public class NativeRoutingPreferencesDefinition : NativeObject
{
    public NativeRoutingPreferencesDefinition(string className = "AecbDbPartRoutingPreferencesDef")
        : base(className)
    {
    }

    public List<NativeRoutingPreferenceItem> Items { get; } = new List<NativeRoutingPreferenceItem>();
}

/// <summary>
/// The drawing's piping settings: the current values, and those saved into the drawing.
/// </summary>
public class NativePipeSettings : NativeObject
{
    public NativePipeSettings()
        : base("AecbDbVarsAecbPipeBase")
    {
    }

    public Dictionary<string, object> Values { get; } = new Dictionary<string, object>
    {
        ["EnableInsulation"] = false,
        ["InsulationThickness"] = 1.0,
        ["FlexPipeRoutingMode"] = AecbEnums.RoutingMode.Spline,
        ["FlexPipeRadiusFactor"] = 1.5,
        ["FlexPipeSingleLinePattern"] = AecbEnums.BuiltinPatterns.Wave,
        ["FlexPipeSingleLineSpacing"] = 1.0,
        ["FlexPipeDoubleLinePattern"] = AecbEnums.BuiltinPatterns.Continuous,
        ["FlexPipeDoubleLineSpacing"] = 1.0,
        ["ElbowDisplayStraightCenterLine"] = false,
    };

    public Dictionary<string, object> Saved { get; } = new Dictionary<string, object>();
}

public class NativeSlopeFormat : NativeObject
{
    public NativeSlopeFormat()
        : base("AecbSlopeFormat")
    {
    }

    public Format Mode { get; set; }
    public BuiltInUnit UnitRun { get; set; }
    public BuiltInUnit UnitRise { get; set; }
    public BuiltInUnit UnitAngle { get; set; } = BuiltInUnit.Degree;
    public double ConstRise { get; set; } = 1.0;
    public double ConstRun { get; set; } = 1.0;
}

/// <summary>
/// A pipe's slope format, which owns one slope format.
/// </summary>
public class NativePipeSlopeFormat : NativeObject
{
    public NativePipeSlopeFormat()
        : base("AecbPipeSlopeFormat")
    {
    }

    public NativeSlopeFormat SlopeFormat { get; } = new NativeSlopeFormat();
}

internal static class NativeStatus
{
    internal const int Ok = 0;
    internal const int NullObject = 1;
    internal const int OutOfRange = 2;
    internal const int InvalidValue = 3;
}

internal struct AcDbCurve { }
internal struct AecbDbSegment { }
internal struct AecbDbFitting { }
internal struct AecbDbMultiSegment { }
internal struct AecbDbPipe { }
internal struct AecbDbPipeStyle { }
internal struct AecbDictPipeStyle { }
internal struct AecbDbPipeFitting { }
internal struct AecbDbPipeFittingStyle { }
internal struct AecbDictPipeFittingStyle { }
internal struct AecbDbPipeCustomFitting { }
internal struct AecbDbPipeCustomFittingStyle { }
internal struct AecbDictPipeCustomFittingStyle { }
internal struct AecbDbPipeFlex { }
internal struct AecbDbPipeFlexStyle { }
internal struct AecbDictPipeFlexStyle { }
internal struct AecbDbPipeSystemDef { }
internal struct AecbDictPipeSystemDef { }
internal struct AecbDbPartRoutingPreferencesDef { }
internal struct AecbDbPipePartRoutingPreferencesStyle { }
internal struct AecbDictPipePartRoutingPreferencesStyle { }
internal struct AecbPartRoutingPreferenceItem { }
internal struct AecbDbPipeRiseDropStyle { }
internal struct AecbDictPipeRiseDropStyle { }
internal struct AecbDbPipePartCatPrefStyle { }
internal struct AecbDictPipePartCatPrefStyle { }
internal struct AecbDbVarsAecbPipeBase { }
internal struct AecbPipeSlopeFormat { }
internal struct AecbSlopeFormat { }

namespace ATL
{
#pragma warning disable CS8981
    internal struct y { }
#pragma warning restore CS8981
}

/// <summary>
/// The native enums, with the managed enums' members and numbers.
/// </summary>
internal static class AecbEnums
{
    internal enum ConnectionType
    {
        Undefined = 0,
        Plain = 1,
        ThreadedMale = 2,
        ThreadedFemale = 3,
        Spigot = 4,
        Hub = 5,
    }

    internal enum RoutingMode
    {
        Spline = 0,
        Segmented = 1,
    }

    internal enum BuiltinPatterns
    {
        Continuous = 0,
        Wave = 1,
        Zigzag = 2,
    }
}

internal static unsafe class Module1
{
    internal static int acb(AecbDbPipe* target, AecbDbSegment* source)
    {
        return TakeOverPoints(target, source);
    }

    internal static int ack(AecbDbPipeFitting* target, AecbDbFitting* source)
    {
        return TakeOverPoints(target, source);
    }

    internal static int acp(AecbDbPipeCustomFitting* target, AecbDbMultiSegment* source)
    {
        return TakeOverPoints(target, source);
    }

    internal static int acu(AecbDbPipeFlex* target, AecbDbMultiSegment* source)
    {
        return TakeOverPoints(target, source);
    }

    private static int TakeOverPoints(void* target, void* source)
    {
        if (source == null)
        {
            return NativeStatus.NullObject;
        }
        NativeObject.From<NativeCurve>(target).Points = ((double X, double Y, double Z)[])NativeObject.From<NativeCurve>(source).Points.Clone();
        return NativeStatus.Ok;
    }

    private static List<NativeRoutingPreferenceItem> Items(AecbDbPartRoutingPreferencesDef* definition)
    {
        return NativeObject.From<NativeRoutingPreferencesDefinition>(definition).Items;
    }

    private static AecbPartRoutingPreferenceItem* PointerOf(NativeRoutingPreferenceItem item)
    {
        return item == null ? null : (AecbPartRoutingPreferenceItem*)item.Pointer;
    }

    internal static int adz(AecbDbPartRoutingPreferencesDef* definition)
    {
        return Items(definition).Count;
    }

    internal static AecbPartRoutingPreferenceItem* ady(AecbDbPartRoutingPreferencesDef* definition, int index)
    {
        return PointerOf(Items(definition)[index]);
    }

    internal static int adx(AecbDbPartRoutingPreferencesDef* definition, AecbPartRoutingPreferenceItem* item)
    {
        Items(definition).Add(NativeObject.From<NativeRoutingPreferenceItem>(item));
        return NativeStatus.Ok;
    }

    internal static int adw(AecbDbPartRoutingPreferencesDef* definition, int index, AecbPartRoutingPreferenceItem* item)
    {
        List<NativeRoutingPreferenceItem> items = Items(definition);
        if (index < 0 || index > items.Count)
        {
            return NativeStatus.OutOfRange;
        }
        items.Insert(index, NativeObject.From<NativeRoutingPreferenceItem>(item));
        return NativeStatus.Ok;
    }

    internal static int adv(AecbDbPartRoutingPreferencesDef* definition, int index)
    {
        List<NativeRoutingPreferenceItem> items = Items(definition);
        if (index < 0 || index >= items.Count)
        {
            return NativeStatus.OutOfRange;
        }
        items.RemoveAt(index);
        return NativeStatus.Ok;
    }

    internal static int adu(AecbDbPartRoutingPreferencesDef* definition)
    {
        Items(definition).Clear();
        return NativeStatus.Ok;
    }

    internal static AecbPartRoutingPreferenceItem* adt(AecbDbPartRoutingPreferencesDef* definition, double size)
    {
        return PointerOf(Items(definition).FirstOrDefault(item => item.MinimumSize == size && item.MaximumSize == size));
    }

    internal static AecbPartRoutingPreferenceItem* ads(AecbDbPartRoutingPreferencesDef* definition, double size)
    {
        return PointerOf(Items(definition).FirstOrDefault(item => item.MinimumSize <= size && size <= item.MaximumSize));
    }

    internal static ATL.y* adq(AecbPartRoutingPreferenceItem* item)
    {
        return (ATL.y*)NativeObject.From<NativeRoutingPreferenceItem>(item).Text;
    }

    internal static char* adi(ATL.y* text)
    {
        return (char*)text;
    }
}

internal static unsafe class PipeBaseNative
{
    private static readonly Dictionary<AecbEnums.ConnectionType, AecbEnums.ConnectionType> s_maleForFemale = new Dictionary<AecbEnums.ConnectionType, AecbEnums.ConnectionType>
    {
        [AecbEnums.ConnectionType.ThreadedFemale] = AecbEnums.ConnectionType.ThreadedMale,
        [AecbEnums.ConnectionType.Hub] = AecbEnums.ConnectionType.Spigot,
    };

    internal static AecbEnums.ConnectionType MatchingMaleConnectionType(AecbDbVarsAecbPipeBase* settings, AecbEnums.ConnectionType female)
    {
        return s_maleForFemale.TryGetValue(female, out AecbEnums.ConnectionType male) ? male : AecbEnums.ConnectionType.Undefined;
    }

    private static T Get<T>(AecbDbVarsAecbPipeBase* settings, string name)
    {
        return (T)NativeObject.From<NativePipeSettings>(settings).Values[name];
    }

    private static int Set(AecbDbVarsAecbPipeBase* settings, string name, object value, bool valid)
    {
        if (!valid)
        {
            return NativeStatus.InvalidValue;
        }
        NativeObject.From<NativePipeSettings>(settings).Values[name] = value;
        return NativeStatus.Ok;
    }

    private static int Save(AecbDbVarsAecbPipeBase* settings, string name)
    {
        NativePipeSettings native = NativeObject.From<NativePipeSettings>(settings);
        native.Saved[name] = native.Values[name];
        return NativeStatus.Ok;
    }

    internal static bool GetEnableInsulation(AecbDbVarsAecbPipeBase* p) { return Get<bool>(p, "EnableInsulation"); }
    internal static int SetEnableInsulation(AecbDbVarsAecbPipeBase* p, bool value) { return Set(p, "EnableInsulation", value, true); }
    internal static int SaveEnableInsulation(AecbDbVarsAecbPipeBase* p) { return Save(p, "EnableInsulation"); }

    internal static double GetInsulationThickness(AecbDbVarsAecbPipeBase* p) { return Get<double>(p, "InsulationThickness"); }
    internal static int SetInsulationThickness(AecbDbVarsAecbPipeBase* p, double value) { return Set(p, "InsulationThickness", value, value >= 0); }
    internal static int SaveInsulationThickness(AecbDbVarsAecbPipeBase* p) { return Save(p, "InsulationThickness"); }

    internal static AecbEnums.RoutingMode GetFlexPipeRoutingMode(AecbDbVarsAecbPipeBase* p) { return Get<AecbEnums.RoutingMode>(p, "FlexPipeRoutingMode"); }
    internal static int SetFlexPipeRoutingMode(AecbDbVarsAecbPipeBase* p, AecbEnums.RoutingMode value) { return Set(p, "FlexPipeRoutingMode", value, Enum.IsDefined(value)); }
    internal static int SaveFlexPipeRoutingMode(AecbDbVarsAecbPipeBase* p) { return Save(p, "FlexPipeRoutingMode"); }

    internal static double GetFlexPipeRadiusFactor(AecbDbVarsAecbPipeBase* p) { return Get<double>(p, "FlexPipeRadiusFactor"); }
    internal static int SetFlexPipeRadiusFactor(AecbDbVarsAecbPipeBase* p, double value) { return Set(p, "FlexPipeRadiusFactor", value, value >= 0); }
    internal static int SaveFlexPipeRadiusFactor(AecbDbVarsAecbPipeBase* p) { return Save(p, "FlexPipeRadiusFactor"); }

    internal static AecbEnums.BuiltinPatterns GetFlexPipeSingleLinePattern(AecbDbVarsAecbPipeBase* p) { return Get<AecbEnums.BuiltinPatterns>(p, "FlexPipeSingleLinePattern"); }
    internal static int SetFlexPipeSingleLinePattern(AecbDbVarsAecbPipeBase* p, AecbEnums.BuiltinPatterns value) { return Set(p, "FlexPipeSingleLinePattern", value, Enum.IsDefined(value)); }
    internal static int SaveFlexPipeSingleLinePattern(AecbDbVarsAecbPipeBase* p) { return Save(p, "FlexPipeSingleLinePattern"); }

    internal static double GetFlexPipeSingleLineSpacing(AecbDbVarsAecbPipeBase* p) { return Get<double>(p, "FlexPipeSingleLineSpacing"); }
    internal static int SetFlexPipeSingleLineSpacing(AecbDbVarsAecbPipeBase* p, double value) { return Set(p, "FlexPipeSingleLineSpacing", value, value >= 0); }
    internal static int SaveFlexPipeSingleLineSpacing(AecbDbVarsAecbPipeBase* p) { return Save(p, "FlexPipeSingleLineSpacing"); }

    internal static AecbEnums.BuiltinPatterns GetFlexPipeDoubleLinePattern(AecbDbVarsAecbPipeBase* p) { return Get<AecbEnums.BuiltinPatterns>(p, "FlexPipeDoubleLinePattern"); }
    internal static int SetFlexPipeDoubleLinePattern(AecbDbVarsAecbPipeBase* p, AecbEnums.BuiltinPatterns value) { return Set(p, "FlexPipeDoubleLinePattern", value, Enum.IsDefined(value)); }
    internal static int SaveFlexPipeDoubleLinePattern(AecbDbVarsAecbPipeBase* p) { return Save(p, "FlexPipeDoubleLinePattern"); }

    internal static double GetFlexPipeDoubleLineSpacing(AecbDbVarsAecbPipeBase* p) { return Get<double>(p, "FlexPipeDoubleLineSpacing"); }
    internal static int SetFlexPipeDoubleLineSpacing(AecbDbVarsAecbPipeBase* p, double value) { return Set(p, "FlexPipeDoubleLineSpacing", value, value >= 0); }
    internal static int SaveFlexPipeDoubleLineSpacing(AecbDbVarsAecbPipeBase* p) { return Save(p, "FlexPipeDoubleLineSpacing"); }

    internal static bool GetElbowDisplayStraightCenterLine(AecbDbVarsAecbPipeBase* p) { return Get<bool>(p, "ElbowDisplayStraightCenterLine"); }
    internal static int SetElbowDisplayStraightCenterLine(AecbDbVarsAecbPipeBase* p, bool value) { return Set(p, "ElbowDisplayStraightCenterLine", value, true); }

    private static NativeSlopeFormat Owned(AecbPipeSlopeFormat* pipeSlopeFormat)
    {
        return NativeObject.From<NativePipeSlopeFormat>(pipeSlopeFormat).SlopeFormat;
    }

    private static int Change(AecbPipeSlopeFormat* pipeSlopeFormat, Action<NativeSlopeFormat> change, bool valid)
    {
        if (!valid)
        {
            return NativeStatus.InvalidValue;
        }
        change(Owned(pipeSlopeFormat));
        return NativeStatus.Ok;
    }

    internal static AecbSlopeFormat* GetSlopeFormat(AecbPipeSlopeFormat* p)
    {
        return (AecbSlopeFormat*)Owned(p).Pointer;
    }

    internal static int SetSlopeFormat(AecbPipeSlopeFormat* p, AecbSlopeFormat* format)
    {
        if (format == null)
        {
            return NativeStatus.NullObject;
        }
        NativeSlopeFormat given = NativeObject.From<NativeSlopeFormat>(format);
        return Change(p, owned =>
        {
            owned.Mode = given.Mode;
            owned.UnitRun = given.UnitRun;
            owned.UnitRise = given.UnitRise;
            owned.UnitAngle = given.UnitAngle;
            owned.ConstRise = given.ConstRise;
            owned.ConstRun = given.ConstRun;
        }, true);
    }

    internal static int SetMode(AecbPipeSlopeFormat* p, Format mode) { return Change(p, owned => owned.Mode = mode, Enum.IsDefined(mode)); }
    internal static int SetUnitRun(AecbPipeSlopeFormat* p, BuiltInUnit unit) { return Change(p, owned => owned.UnitRun = unit, Enum.IsDefined(unit)); }
    internal static int SetUnitRise(AecbPipeSlopeFormat* p, BuiltInUnit unit) { return Change(p, owned => owned.UnitRise = unit, Enum.IsDefined(unit)); }
    internal static int SetUnitAngle(AecbPipeSlopeFormat* p, BuiltInUnit unit) { return Change(p, owned => owned.UnitAngle = unit, Enum.IsDefined(unit)); }
    internal static int SetConstRise(AecbPipeSlopeFormat* p, double value) { return Change(p, owned => owned.ConstRise = value, value > 0); }
    internal static int SetConstRun(AecbPipeSlopeFormat* p, double value) { return Change(p, owned => owned.ConstRun = value, value > 0); }
}
