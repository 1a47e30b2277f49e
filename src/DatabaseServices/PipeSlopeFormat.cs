/*
 * Wraps a native pipe slope format object, letting callers read or replace its slope format and
 * set its mode, rise and run units, angle unit and constant rise or run. Each member gets the raw
 * pointer from GetImpObj and makes one PipeBaseNative call. Setter statuses go to Interop.Check,
 * and the wrapper is then kept alive with GC.KeepAlive.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Aec.Building.Piping.DatabaseServices
{
    [Wrapper("AecbPipeSlopeFormat")]
    public class PipeSlopeFormat : ImpObject
    {
        internal unsafe global::AecbPipeSlopeFormat* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);
            return (global::AecbPipeSlopeFormat*)native;
        }

        protected internal PipeSlopeFormat(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        [Category("Miscellaneous")]
        public unsafe SlopeFormat SlopeFormat
        {
            set
            {
                // A null value is sent as a null native pointer instead of being rejected;
                // otherwise the raw handle of the caller's SlopeFormat wrapper is passed.
                global::AecbSlopeFormat* native = null;
                if (value != null)
                {
                    IntPtr pointer = value.UnmanagedObject;
                    native = (global::AecbSlopeFormat*)pointer.ToPointer();
                }
                Interop.Check((int)PipeBaseNative.SetSlopeFormat(GetImpObj(), native));
                GC.KeepAlive(this);
            }
            get
            {
                // A null native result becomes IntPtr.Zero here, and every read builds a new
                // managed wrapper through SlopeFormat.Create with false as its second argument.
                global::AecbSlopeFormat* native = PipeBaseNative.GetSlopeFormat(GetImpObj());
                IntPtr pointer = new IntPtr(native);
                SlopeFormat format = SlopeFormat.Create(pointer, false);
                GC.KeepAlive(this);
                return format;
            }
        }

        public unsafe void SetMode(Format mode)
        {
            // Mode and unit values are passed without the enum casts used in the other wrapper, so
            // Format and BuiltInUnit go to the native call exactly as given.
            Interop.Check((int)PipeBaseNative.SetMode(GetImpObj(), mode));
            GC.KeepAlive(this);
        }

        public unsafe void SetUnitRun(BuiltInUnit unit)
        {
            Interop.Check((int)PipeBaseNative.SetUnitRun(GetImpObj(), unit));
            GC.KeepAlive(this);
        }

        public unsafe void SetUnitRise(BuiltInUnit unit)
        {
            Interop.Check((int)PipeBaseNative.SetUnitRise(GetImpObj(), unit));
            GC.KeepAlive(this);
        }

        public unsafe void SetConstRise(double value)
        {
            // SetConstRise and SetConstRun take a raw double with no managed check, so zero,
            // negative or NaN values reach the native side unchanged.
            Interop.Check((int)PipeBaseNative.SetConstRise(GetImpObj(), value));
            GC.KeepAlive(this);
        }

        public unsafe void SetConstRun(double value)
        {
            Interop.Check((int)PipeBaseNative.SetConstRun(GetImpObj(), value));
            GC.KeepAlive(this);
        }

        public unsafe void SetUnitAngle(BuiltInUnit unit)
        {
            Interop.Check((int)PipeBaseNative.SetUnitAngle(GetImpObj(), unit));
            GC.KeepAlive(this);
        }
    }
}
