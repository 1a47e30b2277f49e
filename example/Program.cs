// The host's part (making native objects through the stand-in and wrapping them) followed by the
// calls that a plug-in makes to the piping library.
using System;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Piping.ApplicationServices;
using Autodesk.Aec.Building.Piping.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

// The native pipe is kept in nativePipe so its Points can be read after the conversion; the
// wrapper is opened with autoDelete false, so disposing it would never mark the native object
// deleted.
NativeCurve nativePipe = new NativeCurve("AecbDbPipe");
Pipe pipe = (Pipe)RXObject.Create(nativePipe.Pointer, false);
// Create chooses the wrapper class by the native class name, so "AecbDbSegment" yields a Segment
// that can be cast here.
Segment segment = (Segment)RXObject.Create(new NativeCurve("AecbDbSegment", (0, 0, 0), (1200, 0, 0), (1200, 800, 0)).Pointer, false);
pipe.ConvertFrom(segment);
Console.WriteLine("Pipe points: " + string.Join(" ", nativePipe.Points));

var definition = (PartRoutingPreferencesDefinition)RXObject.Create(new NativeRoutingPreferencesDefinition().Pointer, false);
PartRoutingPreferenceItemCollection items = definition.PartRoutingPreferenceItems;
// The items are opened with autoDelete true, unlike every other wrapper in this program.
items.Add((PartRoutingPreferenceItem)RXObject.Create(new NativeRoutingPreferenceItem("Copper, soldered", 10, 50).Pointer, true));
items.Add((PartRoutingPreferenceItem)RXObject.Create(new NativeRoutingPreferenceItem("Steel, threaded", 50, 100).Pointer, true));
items.Add((PartRoutingPreferenceItem)RXObject.Create(new NativeRoutingPreferenceItem("Steel, welded", 100, 600).Pointer, true));
// Of the three ranges, only 100 to 600 holds 150, so the welded steel item is the one expected.
Console.WriteLine("Item for size 150: " + items.GetItemBySizeInterval(150).Description);

NativePipeSettings nativeSettings = new NativePipeSettings();
PipeDBVariables settings = (PipeDBVariables)RXObject.Create(nativeSettings.Pointer, false);
settings.InsulationThickness = 25;
// Setting a value changes only the current value; Saved gets the key only through this save call.
settings.SaveInsulationThickness();
Console.WriteLine("Saved insulation thickness: " + nativeSettings.Saved["InsulationThickness"]);

PipeSlopeFormat slopeFormat = (PipeSlopeFormat)RXObject.Create(new NativePipeSlopeFormat().Pointer, false);
slopeFormat.SetMode(Format.Percentage90);
// The owned slope format is turned back into its native object through its pointer, to show the
// mode that SetMode stored.
Console.WriteLine("Slope format mode: " + ((NativeSlopeFormat)NativeObject.From(slopeFormat.SlopeFormat.UnmanagedObject)).Mode);
