/*
 * Exposes pipe-related drawing settings of a native object as managed properties and methods, each
 * one a thin call into PipeBaseNative. Every member gets the raw native pointer from GetImpObj and
 * passes it, with any converted argument, to one native routine. It then calls GC.KeepAlive so the
 * wrapper stays reachable until that call has returned. Setters pass the native status, cast to
 * int, to Interop.Check, while getters return the native value directly or cast it to the managed
 * enum. A separate group of parameterless Save methods calls a native Save routine for each
 * setting, one setting per method.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Autodesk.Aec.Building.ApplicationServices;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Aec.Building.Piping.ApplicationServices
{
    [Wrapper("AecbDbVarsAecbPipeBase")]
    public class PipeDBVariables : BuildingCommonDBVariables
    {
        /// <summary>
        /// Reinterprets the base class's UnmanagedObject handle as a typed native pointer; the
        /// KeepAlive here only covers this read, so each caller repeats it after its own native
        /// call, which is when the pointer is actually used.
        /// </summary>
        internal unsafe global::AecbDbVarsAecbPipeBase* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);
            return (global::AecbDbVarsAecbPipeBase*)native;
        }

        /// <summary>
        /// Passes both the native pointer and the autoDelete flag unchanged to the base
        /// constructor; being protected internal, it can only be reached from derived classes or
        /// this assembly.
        /// </summary>
        protected internal PipeDBVariables(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        public unsafe ConnectionType MatchingMaleConnectionType(ConnectionType femaleConnectionType)
        {
            // Converts the female type to the native enum by numeric value, asks the native side
            // for the matching male type, and converts back the same way; the two enums must keep
            // identical numeric values, since a cast checks neither name nor range.
            global::AecbEnums.ConnectionType result = PipeBaseNative.MatchingMaleConnectionType(GetImpObj(), (global::AecbEnums.ConnectionType)femaleConnectionType);
            GC.KeepAlive(this);
            return (ConnectionType)result;
        }

        /// <summary>
        /// Category groups this property under Miscellaneous in a PropertyGrid, as it does for
        /// every property below.
        /// </summary>
        [Category("Miscellaneous")]
        public unsafe bool EnableInsulation
        {
            // U1 marshals the bool as one byte in both directions instead of the four-byte default
            // used for bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = PipeBaseNative.GetEnableInsulation(GetImpObj());
                GC.KeepAlive(this);
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Sends the new flag, then hands the native status, cast to int, to Interop.Check;
                // the same pattern repeats in every setter below.
                Interop.Check((int)PipeBaseNative.SetEnableInsulation(GetImpObj(), value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe double InsulationThickness
        {
            get
            {
                double result = PipeBaseNative.GetInsulationThickness(GetImpObj());
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // No check is made in managed code, so any double, including zero, negative or
                // NaN, reaches the native setter unchanged; the radius factor and spacing setters
                // behave the same way.
                Interop.Check((int)PipeBaseNative.SetInsulationThickness(GetImpObj(), value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe RoutingMode FlexPipeRoutingMode
        {
            get
            {
                // The cast maps by number only, so a native value with no RoutingMode member still
                // comes back as a RoutingMode holding that number.
                global::AecbEnums.RoutingMode result = PipeBaseNative.GetFlexPipeRoutingMode(GetImpObj());
                GC.KeepAlive(this);
                return (RoutingMode)result;
            }
            set
            {
                Interop.Check((int)PipeBaseNative.SetFlexPipeRoutingMode(GetImpObj(), (global::AecbEnums.RoutingMode)value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe double FlexPipeRadiusFactor
        {
            get
            {
                double result = PipeBaseNative.GetFlexPipeRadiusFactor(GetImpObj());
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Interop.Check((int)PipeBaseNative.SetFlexPipeRadiusFactor(GetImpObj(), value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe BuiltInPattern FlexPipeSingleLinePattern
        {
            get
            {
                // The native type is BuiltinPatterns while the managed one is BuiltInPattern; they
                // are matched by numeric value alone, and the double-line pattern property uses
                // the same mapping.
                global::AecbEnums.BuiltinPatterns result = PipeBaseNative.GetFlexPipeSingleLinePattern(GetImpObj());
                GC.KeepAlive(this);
                return (BuiltInPattern)result;
            }
            set
            {
                Interop.Check((int)PipeBaseNative.SetFlexPipeSingleLinePattern(GetImpObj(), (global::AecbEnums.BuiltinPatterns)value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe double FlexPipeSingleLineSpacing
        {
            get
            {
                double result = PipeBaseNative.GetFlexPipeSingleLineSpacing(GetImpObj());
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Interop.Check((int)PipeBaseNative.SetFlexPipeSingleLineSpacing(GetImpObj(), value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe BuiltInPattern FlexPipeDoubleLinePattern
        {
            get
            {
                global::AecbEnums.BuiltinPatterns result = PipeBaseNative.GetFlexPipeDoubleLinePattern(GetImpObj());
                GC.KeepAlive(this);
                return (BuiltInPattern)result;
            }
            set
            {
                Interop.Check((int)PipeBaseNative.SetFlexPipeDoubleLinePattern(GetImpObj(), (global::AecbEnums.BuiltinPatterns)value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe double FlexPipeDoubleLineSpacing
        {
            get
            {
                double result = PipeBaseNative.GetFlexPipeDoubleLineSpacing(GetImpObj());
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Interop.Check((int)PipeBaseNative.SetFlexPipeDoubleLineSpacing(GetImpObj(), value));
                GC.KeepAlive(this);
            }
        }

        [Category("Miscellaneous")]
        public unsafe bool ElbowDisplayStraightCenterLine
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = PipeBaseNative.GetElbowDisplayStraightCenterLine(GetImpObj());
                GC.KeepAlive(this);
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Interop.Check((int)PipeBaseNative.SetElbowDisplayStraightCenterLine(GetImpObj(), value));
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Calls only the native Save routine for this one setting; unlike the setters, it returns
        /// nothing and passes no status to Interop.Check, and each other setting has its own Save
        /// method.
        /// </summary>
        public unsafe void SaveEnableInsulation()
        {
            PipeBaseNative.SaveEnableInsulation(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveInsulationThickness()
        {
            PipeBaseNative.SaveInsulationThickness(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveFlexPipeRoutingMode()
        {
            PipeBaseNative.SaveFlexPipeRoutingMode(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveFlexPipeRadiusFactor()
        {
            PipeBaseNative.SaveFlexPipeRadiusFactor(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveFlexPipeSingleLinePattern()
        {
            PipeBaseNative.SaveFlexPipeSingleLinePattern(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveFlexPipeSingleLineSpacing()
        {
            PipeBaseNative.SaveFlexPipeSingleLineSpacing(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveFlexPipeDoubleLinePattern()
        {
            PipeBaseNative.SaveFlexPipeDoubleLinePattern(GetImpObj());
            GC.KeepAlive(this);
        }

        public unsafe void SaveFlexPipeDoubleLineSpacing()
        {
            PipeBaseNative.SaveFlexPipeDoubleLineSpacing(GetImpObj());
            // KeepAlive follows the native call, as in every member, because the raw pointer from
            // GetImpObj gives the collector no reference that would keep this wrapper alive.
            GC.KeepAlive(this);
        }
    }
}
