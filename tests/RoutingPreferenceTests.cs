/*
 * Tests the item collection exposed by a routing preferences definition wrapper: list editing,
 * lookup by size, argument checks and handing items over to the native side. NewItems builds a
 * native definition of the given class and returns its wrapper's collection. It also hands the
 * native out so a test can inspect the native item list directly. Items from NewItem start as
 * owning wrappers, which is what the ownership test at the end relies on.
 */
using System;
using System.Collections;
using System.Linq;
using Autodesk.Aec.Building.Piping.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Autodesk.Aec.Building.Piping.Tests
{
    public class RoutingPreferenceTests
    {
        /// <summary>
        /// The out parameter exposes the native definition so tests can confirm edits reached its
        /// Items list, not just the managed view.
        /// </summary>
        private static PartRoutingPreferenceItemCollection NewItems(string className, out NativeRoutingPreferencesDefinition native)
        {
            native = new NativeRoutingPreferencesDefinition(className);
            return ((PartRoutingPreferencesDefinition)RXObject.Create(native.Pointer, false)).PartRoutingPreferenceItems;
        }

        /// <summary>
        /// An item made by the host's part, wrapped as its owner, as a caller holds one before Add.
        /// </summary>
        private static PartRoutingPreferenceItem NewItem(string description, double minimumSize = 0, double maximumSize = 0)
        {
            return (PartRoutingPreferenceItem)RXObject.Create(new NativeRoutingPreferenceItem(description, minimumSize, maximumSize).Pointer, true);
        }

        /// <summary>
        /// Reads through enumeration, so the result reflects the collection's current order.
        /// </summary>
        private static string[] Descriptions(PartRoutingPreferenceItemCollection items)
        {
            return items.Cast<PartRoutingPreferenceItem>().Select(item => item.Description).ToArray();
        }

        /// <summary>
        /// Runs the same edits against both native class names, which must behave identically
        /// through the one collection type.
        /// </summary>
        [Theory]
        [InlineData("AecbDbPartRoutingPreferencesDef")]
        [InlineData("AecbDbPipePartRoutingPreferencesStyle")]
        public void EditTheItems(string className)
        {
            PartRoutingPreferenceItemCollection items = NewItems(className, out NativeRoutingPreferencesDefinition native);
            PartRoutingPreferenceItem copper = NewItem("Copper");

            // Add returns the new item's index: 0, 1 and 2 for three appends to an empty list.
            Assert.Equal(0, items.Add(NewItem("Steel")));
            Assert.Equal(1, items.Add(copper));
            Assert.Equal(2, items.Add(NewItem("PVC")));
            // Inserting at 1 shifts Copper from 1 to 2 and PVC from 2 to 3.
            items.Insert(1, NewItem("Cast iron"));
            Assert.Equal(new[] { "Steel", "Cast iron", "Copper", "PVC" }, Descriptions(items));
            Assert.Equal(4, items.Count);
            // IndexOf still finds the same wrapper after the shift, at its new position.
            Assert.Equal(2, items.IndexOf(copper));
            Assert.True(items.Contains(copper));
            Assert.Equal("Cast iron", items[1].Description);

            // Replaces PVC at 3. Removing Copper then leaves Steel, Cast iron and HDPE, and
            // RemoveAt(0) drops Steel.
            items[3] = NewItem("HDPE");
            items.Remove(copper);
            items.RemoveAt(0);
            Assert.Equal(new[] { "Cast iron", "HDPE" }, Descriptions(items));
            Assert.Equal(-1, items.IndexOf(copper));
            Assert.False(items.Contains(copper));

            var array = new PartRoutingPreferenceItem[3];
            // Copying at offset 1 into a three-slot array fills slots 1 and 2 and leaves slot 0
            // null.
            items.CopyTo(array, 1);
            Assert.Null(array[0]);
            Assert.Equal(new[] { "Cast iron", "HDPE" }, array.Skip(1).Select(item => item.Description));

            items.Clear();
            Assert.Empty(items);
            // Clear must empty the native list too, not only the managed view.
            Assert.Empty(native.Items);
        }

        [Fact]
        public void FindAnItemBySize()
        {
            // The three ranges all touch 50, so size 50 falls inside every one of them.
            PartRoutingPreferenceItemCollection items = NewItems("AecbDbPartRoutingPreferencesDef", out _);
            items.Add(NewItem("Small", 10, 50));
            items.Add(NewItem("Exactly 50", 50, 50));
            items.Add(NewItem("Large", 50, 200));

            Assert.Equal("Exactly 50", items.GetItemBySizeExactMatch(50).Description);
            // 10 is Small's minimum but still not an exact match. In this test, exact lookup only
            // finds an item whose minimum and maximum both equal the size.
            Assert.Null(items.GetItemBySizeExactMatch(10));
            // All three ranges contain 50, and the first one added, Small, is returned. 120 lies
            // only in Large, and 5 lies below every range, so it gives null.
            Assert.Equal("Small", items.GetItemBySizeInterval(50).Description);
            Assert.Equal("Large", items.GetItemBySizeInterval(120).Description);
            Assert.Null(items.GetItemBySizeInterval(5));
        }

        [Fact]
        public void ReadAnItemsDescription()
        {
            Assert.Equal("Schedule 40 steel, welded", NewItem("Schedule 40 steel, welded").Description);
        }

        [Fact]
        public void IndexAndArrayArgumentsAreChecked()
        {
            PartRoutingPreferenceItemCollection items = NewItems("AecbDbPartRoutingPreferencesDef", out _);
            items.Add(NewItem("A"));
            items.Add(NewItem("B"));

            // With two items, 2 is one past the end. Both the getter and the setter reject it.
            Assert.Throws<ArgumentOutOfRangeException>(() => items[2]);
            Assert.Throws<ArgumentOutOfRangeException>(() => items[-1]);
            Assert.Throws<ArgumentOutOfRangeException>(() => items[2] = NewItem("C"));
            Assert.Throws<ArgumentNullException>(() => items.CopyTo(null, 0));
            // The multidimensional array is reached through the non-generic ICollection overload.
            Assert.Throws<ArgumentException>(() => ((ICollection)items).CopyTo(new PartRoutingPreferenceItem[2, 2], 0));
            // Index 3 is past the end of a three-slot array. Index 2 is inside it but leaves room
            // for only one of the two items, so it fails with a different exception.
            Assert.Throws<ArgumentOutOfRangeException>(() => items.CopyTo(new PartRoutingPreferenceItem[3], 3));
            Assert.Throws<ArgumentException>(() => items.CopyTo(new PartRoutingPreferenceItem[3], 2));
            Assert.Equal(new[] { "A", "B" }, Descriptions(items));
        }

        [Fact]
        public void RemovingAnAbsentItemDoesNothingAndSettingByIndexReplacesInPlace()
        {
            PartRoutingPreferenceItemCollection items = NewItems("AecbDbPartRoutingPreferencesDef", out _);
            items.Add(NewItem("A"));
            items.Add(NewItem("B"));
            items.Add(NewItem("C"));

            // A fresh wrapper described as A is not the stored item, so removal matches by
            // identity, not by description, and nothing is removed.
            items.Remove(NewItem("A"));
            // Unlike the indexer, RemoveAt with an index out of range is silently ignored.
            items.RemoveAt(7);
            items[1] = NewItem("D");

            Assert.Equal(new[] { "A", "D", "C" }, Descriptions(items));
        }

        [Fact]
        public void AddAndInsertHandTheItemOverButAFailedInsertDoesNot()
        {
            PartRoutingPreferenceItemCollection items = NewItems("AecbDbPartRoutingPreferencesDef", out NativeRoutingPreferencesDefinition native);
            PartRoutingPreferenceItem added = NewItem("Added");
            PartRoutingPreferenceItem inserted = NewItem("Inserted");
            // Keeps the native handle so its Deleted flag can be checked after the wrapper is
            // disposed.
            NativeRoutingPreferenceItem refusedNative = new NativeRoutingPreferenceItem("Refused", 0, 0);
            PartRoutingPreferenceItem refused = (PartRoutingPreferenceItem)RXObject.Create(refusedNative.Pointer, true);

            items.Add(added);
            items.Insert(0, inserted);
            // With two items stored, index 3 is out of range, so this insert is refused.
            Assert.Throws<ErrorStatusException>(() => items.Insert(3, refused));
            added.Dispose();
            inserted.Dispose();
            refused.Dispose();

            Assert.Equal(new[] { "Inserted", "Added" }, Descriptions(items));
            // Disposing the added and inserted wrappers did not delete their natives, so the
            // collection now owns them. The refused item's wrapper kept ownership, so disposing it
            // deleted its native.
            Assert.All(native.Items, item => Assert.False(item.Deleted));
            Assert.True(refusedNative.Deleted);
        }
    }
}
