/*
 * Tests the piping settings wrapper on a fresh native settings object each time. It checks that
 * every property reads back after being set, that each save writes only its own setting into
 * Saved, that values out of range throw ErrorStatusException and keep the old value, and that the
 * connection type lookup maps female types to male ones.
 */
using System;
using System.Collections.Generic;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Piping.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Autodesk.Aec.Building.Piping.Tests
{
    public class PipeDBVariablesTests
    {
        /// <summary>
        /// The wrapper is opened with autoDelete false, so the tests can keep reading the native
        /// Values and Saved directly.
        /// </summary>
        private static PipeDBVariables Open(NativePipeSettings native)
        {
            return (PipeDBVariables)RXObject.Create(native.Pointer, false);
        }

        /// <summary>
        /// Every value here differs from the native default (InsulationThickness 1.0 becomes 2.5,
        /// FlexPipeSingleLinePattern Wave becomes Zigzag). A property that ignored its setter or
        /// read the wrong key would therefore fail.
        /// </summary>
        private static void ChangeAll(PipeDBVariables settings)
        {
            settings.EnableInsulation = true;
            settings.InsulationThickness = 2.5;
            settings.FlexPipeRoutingMode = RoutingMode.Segmented;
            settings.FlexPipeRadiusFactor = 3;
            settings.FlexPipeSingleLinePattern = BuiltInPattern.Zigzag;
            settings.FlexPipeSingleLineSpacing = 4;
            settings.FlexPipeDoubleLinePattern = BuiltInPattern.Wave;
            settings.FlexPipeDoubleLineSpacing = 6;
            settings.ElbowDisplayStraightCenterLine = true;
        }

        [Fact]
        public void EverySettingThatIsSetReadsBack()
        {
            PipeDBVariables settings = Open(new NativePipeSettings());

            ChangeAll(settings);

            Assert.True(settings.EnableInsulation);
            Assert.Equal(2.5, settings.InsulationThickness);
            Assert.Equal(RoutingMode.Segmented, settings.FlexPipeRoutingMode);
            Assert.Equal(3, settings.FlexPipeRadiusFactor);
            Assert.Equal(BuiltInPattern.Zigzag, settings.FlexPipeSingleLinePattern);
            Assert.Equal(4, settings.FlexPipeSingleLineSpacing);
            Assert.Equal(BuiltInPattern.Wave, settings.FlexPipeDoubleLinePattern);
            Assert.Equal(6, settings.FlexPipeDoubleLineSpacing);
            Assert.True(settings.ElbowDisplayStraightCenterLine);
        }

        [Fact]
        public void EachSaveWritesItsOwnSettingAndNoOther()
        {
            // The native settings have no save function for ElbowDisplayStraightCenterLine, so it
            // has no entry here.
            var saves = new Dictionary<string, Action<PipeDBVariables>>
            {
                ["EnableInsulation"] = settings => settings.SaveEnableInsulation(),
                ["InsulationThickness"] = settings => settings.SaveInsulationThickness(),
                ["FlexPipeRoutingMode"] = settings => settings.SaveFlexPipeRoutingMode(),
                ["FlexPipeRadiusFactor"] = settings => settings.SaveFlexPipeRadiusFactor(),
                ["FlexPipeSingleLinePattern"] = settings => settings.SaveFlexPipeSingleLinePattern(),
                ["FlexPipeSingleLineSpacing"] = settings => settings.SaveFlexPipeSingleLineSpacing(),
                ["FlexPipeDoubleLinePattern"] = settings => settings.SaveFlexPipeDoubleLinePattern(),
                ["FlexPipeDoubleLineSpacing"] = settings => settings.SaveFlexPipeDoubleLineSpacing(),
            };
            foreach (KeyValuePair<string, Action<PipeDBVariables>> save in saves)
            {
                // A new native object for each save keeps Saved empty before the call, so the
                // check below sees that one save alone.
                NativePipeSettings native = new NativePipeSettings();
                PipeDBVariables settings = Open(native);
                ChangeAll(settings);

                save.Value(settings);

                // Saved must hold exactly one key. A save that also wrote another setting would
                // add a second key and fail here.
                Assert.Equal(new[] { save.Key }, native.Saved.Keys);
                // The saved value must equal the current one: for example, 2.5 for
                // InsulationThickness after ChangeAll.
                Assert.Equal(native.Values[save.Key], native.Saved[save.Key]);
            }
        }

        [Fact]
        public void ARejectedValueThrowsAndKeepsTheOldValue()
        {
            PipeDBVariables settings = Open(new NativePipeSettings());
            ChangeAll(settings);

            // The native check for these four values is value >= 0, so negative numbers are
            // rejected while zero would pass.
            Assert.Throws<ErrorStatusException>(() => settings.InsulationThickness = -1);
            Assert.Throws<ErrorStatusException>(() => settings.FlexPipeRadiusFactor = -0.5);
            Assert.Throws<ErrorStatusException>(() => settings.FlexPipeSingleLineSpacing = -2);
            Assert.Throws<ErrorStatusException>(() => settings.FlexPipeDoubleLineSpacing = -2);
            // 9 and -1 are not defined members of these enums, whose numbers run from 0 to 1 and
            // from 0 to 2, so the native Enum.IsDefined check fails.
            Assert.Throws<ErrorStatusException>(() => settings.FlexPipeRoutingMode = (RoutingMode)9);
            Assert.Throws<ErrorStatusException>(() => settings.FlexPipeSingleLinePattern = (BuiltInPattern)9);
            Assert.Throws<ErrorStatusException>(() => settings.FlexPipeDoubleLinePattern = (BuiltInPattern)(-1));

            // The values from ChangeAll must still be there, showing that a rejected set leaves
            // the current value unchanged.
            Assert.Equal(2.5, settings.InsulationThickness);
            Assert.Equal(3, settings.FlexPipeRadiusFactor);
            Assert.Equal(4, settings.FlexPipeSingleLineSpacing);
            Assert.Equal(6, settings.FlexPipeDoubleLineSpacing);
            Assert.Equal(RoutingMode.Segmented, settings.FlexPipeRoutingMode);
            Assert.Equal(BuiltInPattern.Zigzag, settings.FlexPipeSingleLinePattern);
            Assert.Equal(BuiltInPattern.Wave, settings.FlexPipeDoubleLinePattern);
        }

        [Fact]
        public void AFemaleTypeGivesItsMaleTypeOrUndefined()
        {
            PipeDBVariables settings = Open(new NativePipeSettings());

            Assert.Equal(ConnectionType.ThreadedMale, settings.MatchingMaleConnectionType(ConnectionType.ThreadedFemale));
            Assert.Equal(ConnectionType.Spigot, settings.MatchingMaleConnectionType(ConnectionType.Hub));
            // Plain is not one of the two female types in the native lookup, so the result is
            // Undefined rather than an exception.
            Assert.Equal(ConnectionType.Undefined, settings.MatchingMaleConnectionType(ConnectionType.Plain));
        }
    }
}
