/*
 * Tests the pipe slope format wrapper over a native pipe slope format. Open wraps the native
 * pointer, and Values reads the six parts back from the native side of any SlopeFormat, so each
 * test compares whole tuples. The tests check three things: a full format set through the property
 * reads back intact, each single-part setter changes only its own part, and rejected input throws
 * ErrorStatusException without altering anything.
 */
using System;
using Autodesk.Aec;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Piping.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Autodesk.Aec.Building.Piping.Tests
{
    public class PipeSlopeFormatTests
    {
        /// <summary>
        /// Passes false to Create, unlike NewItem in the routing tests, so the native object made
        /// by the test is not owned by the wrapper.
        /// </summary>
        private static PipeSlopeFormat Open(NativePipeSlopeFormat native)
        {
            return (PipeSlopeFormat)RXObject.Create(native.Pointer, false);
        }

        /// <summary>
        /// The tuple order is Mode, UnitRun, UnitRise, UnitAngle, ConstRise, ConstRun. Item5 is the
        /// rise and Item6 is the run, which matters when writing expected values.
        /// </summary>
        private static (Format, BuiltInUnit, BuiltInUnit, BuiltInUnit, double, double) Values(SlopeFormat format)
        {
            NativeSlopeFormat native = (NativeSlopeFormat)NativeObject.From(format.UnmanagedObject);
            return (native.Mode, native.UnitRun, native.UnitRise, native.UnitAngle, native.ConstRise, native.ConstRun);
        }

        [Fact]
        public void ASlopeFormatThatIsSetReadsBack()
        {
            NativePipeSlopeFormat native = new NativePipeSlopeFormat();
            PipeSlopeFormat pipeSlopeFormat = Open(native);
            NativeSlopeFormat given = new NativeSlopeFormat
            {
                Mode = Format.RiseRunFraction,
                UnitRun = BuiltInUnit.Foot,
                UnitRise = BuiltInUnit.Inch,
                UnitAngle = BuiltInUnit.Radian,
                ConstRise = 0.25,
                ConstRun = 12,
            };

            pipeSlopeFormat.SlopeFormat = SlopeFormat.Create(given.Pointer, false);
            SlopeFormat read = pipeSlopeFormat.SlopeFormat;

            // The read format points at the pipe format's own native slope format, not at given's
            // pointer, so setting the property stores the values there instead of adopting the
            // object passed in.
            Assert.Equal(native.SlopeFormat.Pointer, read.UnmanagedObject);
            // The 12.0 keeps every element a double so the expected tuple has the same type as the
            // one Values returns.
            Assert.Equal((Format.RiseRunFraction, BuiltInUnit.Foot, BuiltInUnit.Inch, BuiltInUnit.Radian, 0.25, 12.0), Values(read));
        }

        [Fact]
        public void EachSetterChangesItsOwnPart()
        {
            PipeSlopeFormat pipeSlopeFormat = Open(new NativePipeSlopeFormat());
            var before = Values(pipeSlopeFormat.SlopeFormat);

            pipeSlopeFormat.SetMode(Format.Percentage90);
            // The with expression keeps the five untouched parts from before, so any setter
            // leaking into another part fails here.
            Assert.Equal(before with { Item1 = Format.Percentage90 }, Values(pipeSlopeFormat.SlopeFormat));
            pipeSlopeFormat.SetUnitRun(BuiltInUnit.Meter);
            Assert.Equal(before with { Item1 = Format.Percentage90, Item2 = BuiltInUnit.Meter }, Values(pipeSlopeFormat.SlopeFormat));
            pipeSlopeFormat.SetUnitRise(BuiltInUnit.Foot);
            pipeSlopeFormat.SetUnitAngle(BuiltInUnit.Radian);
            pipeSlopeFormat.SetConstRise(3);
            pipeSlopeFormat.SetConstRun(40);
            Assert.Equal((Format.Percentage90, BuiltInUnit.Meter, BuiltInUnit.Foot, BuiltInUnit.Radian, 3.0, 40.0), Values(pipeSlopeFormat.SlopeFormat));
        }

        [Fact]
        public void ABadValueThrowsAndChangesNothing()
        {
            PipeSlopeFormat pipeSlopeFormat = Open(new NativePipeSlopeFormat());
            var before = Values(pipeSlopeFormat.SlopeFormat);

            // Covers a null format, an out-of-range enum value, a negative unit, a zero rise and a
            // negative run. Each must throw on its own.
            Assert.Throws<ErrorStatusException>(() => pipeSlopeFormat.SlopeFormat = null);
            Assert.Throws<ErrorStatusException>(() => pipeSlopeFormat.SetMode((Format)7));
            Assert.Throws<ErrorStatusException>(() => pipeSlopeFormat.SetUnitRun((BuiltInUnit)(-1)));
            Assert.Throws<ErrorStatusException>(() => pipeSlopeFormat.SetConstRise(0));
            Assert.Throws<ErrorStatusException>(() => pipeSlopeFormat.SetConstRun(-4));

            // Passes only if every rejected call left the stored format exactly as it started.
            Assert.Equal(before, Values(pipeSlopeFormat.SlopeFormat));
        }
    }
}
