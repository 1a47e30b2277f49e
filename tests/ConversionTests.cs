/*
 * Checks, for each of the four pipe conversions, that the target's native curve ends up with a
 * copy of the source's points, and that converting from null throws and leaves the target's points
 * as they were.
 */
using System;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Piping.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Autodesk.Aec.Building.Piping.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Each row pairs a target and a source native class name with a ConvertFrom call that
        /// casts the wrappers made for them to their pipe types.
        /// </summary>
        public static TheoryData<string, string, Action<RXObject, RXObject>> Conversions = new TheoryData<string, string, Action<RXObject, RXObject>>
        {
            { "AecbDbPipe", "AecbDbSegment", (target, source) => ((Pipe)target).ConvertFrom((Segment)source) },
            { "AecbDbPipeFitting", "AecbDbFitting", (target, source) => ((PipeFitting)target).ConvertFrom((Fitting)source) },
            { "AecbDbPipeCustomFitting", "AecbDbMultiSegment", (target, source) => ((PipeCustomFitting)target).ConvertFrom((MultiSegment)source) },
            { "AecbDbPipeFlex", "AecbDbMultiSegment", (target, source) => ((PipeFlex)target).ConvertFrom((MultiSegment)source) },
        };

        [Theory]
        [MemberData(nameof(Conversions))]
        public void TargetTakesOverTheSourcesPointsAndANullSourceThrows(string targetClass, string sourceClass, Action<RXObject, RXObject> convert)
        {
            var points = new[] { (0.0, 0.0, 0.0), (120.0, 0.0, 0.0), (120.0, 80.0, 15.0) };
            NativeCurve source = new NativeCurve(sourceClass, points);
            // The target starts with one point that is not among the source's, so a match
            // afterwards shows that its points were replaced.
            NativeCurve target = new NativeCurve(targetClass, (5.0, 5.0, 5.0));
            RXObject wrapper = RXObject.Create(target.Pointer, false);

            convert(wrapper, RXObject.Create(source.Pointer, false));

            Assert.Equal(points, target.Points);
            Assert.Equal(points, source.Points);
            // NotSame shows that the target got its own array, so a later change to one curve's
            // points does not reach the other.
            Assert.NotSame(source.Points, target.Points);
            Assert.Throws<ErrorStatusException>(() => convert(wrapper, null));
            Assert.Equal(points, target.Points);
        }
    }
}
