/*
 * Finds every type in the piping namespaces that carries WrapperAttribute and expects 24 of them.
 * For each one, it creates a native object of the attribute's class name and checks that Create
 * returns that exact wrapper type over the same pointer.
 */
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Aec.Building.Piping.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Autodesk.Aec.Building.Piping.Tests
{
    public class WrapperTests
    {
        [Fact]
        public void EachNativePipeObjectOpensAsItsWrapper()
        {
            Type[] wrappers = typeof(Pipe).Assembly.GetTypes()
                .Where(type => type.Namespace?.StartsWith("Autodesk.Aec.Building.Piping") == true && type.GetCustomAttribute<WrapperAttribute>() != null)
                .ToArray();
            Assert.Equal(24, wrappers.Length);
            foreach (Type type in wrappers)
            {
                NativeObject native = new NativeObject(type.GetCustomAttribute<WrapperAttribute>().NativeClassName);
                RXObject wrapper = RXObject.Create(native.Pointer, false);
                // IsType needs the exact type, so a base or sibling wrapper class fails.
                Assert.IsType(type, wrapper);
                Assert.Equal(native.Pointer, wrapper.UnmanagedObject);
            }
        }
    }
}
