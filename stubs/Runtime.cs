// Stand-in for the host CAD program: the managed runtime that its wrappers rest on (the wrapper
// attribute, the disposable wrapper, the wrapper factory and the status check), working on the
// stand-in's native objects in Native.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Names the native class that a managed wrapper class stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string nativeClassName)
        {
            NativeClassName = nativeClassName;
        }

        public string NativeClassName { get; }
    }

    /// <summary>
    /// Holds a pointer to a native object; disposing deletes that object only when the wrapper
    /// auto-deletes.
    /// </summary>
    public abstract class DisposableWrapper : IDisposable
    {
        private IntPtr m_unmanagedObject;
        internal bool m_autoDelete;

        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_unmanagedObject = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        public IntPtr UnmanagedObject
        {
            get { return m_unmanagedObject; }
        }

        public void Dispose()
        {
            if (m_autoDelete && m_unmanagedObject != IntPtr.Zero)
            {
                NativeObject.From(m_unmanagedObject).Delete();
            }
            m_unmanagedObject = IntPtr.Zero;
        }
    }

    public class RXObject : DisposableWrapper
    {
        private static readonly Dictionary<string, Type> s_wrapperTypes = typeof(RXObject).Assembly.GetTypes()
            .Where(type => type.GetCustomAttribute<WrapperAttribute>() != null)
            .ToDictionary(type => type.GetCustomAttribute<WrapperAttribute>().NativeClassName);

        protected RXObject(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Builds the wrapper whose [Wrapper] name is the native object's class name; null for a
        /// null pointer.
        /// </summary>
        public static RXObject Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
            {
                return null;
            }
            Type type = s_wrapperTypes[NativeObject.From(unmanagedPointer).ClassName];
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return (RXObject)Activator.CreateInstance(type, flags, null, new object[] { unmanagedPointer, autoDelete }, null);
        }
    }

    /// <summary>
    /// Thrown by Interop.Check for a failing native status, which it carries.
    /// </summary>
    public class ErrorStatusException : System.Exception
    {
        public ErrorStatusException(int status)
            : base("The native call failed with status " + status + ".")
        {
            Status = status;
        }

        public int Status { get; }
    }

    public static class Interop
    {
        public static void Check(int status)
        {
            if (status != NativeStatus.Ok)
            {
                throw new ErrorStatusException(status);
            }
        }

        public static void SetAutoDelete(DisposableWrapper wrapper, bool autoDelete)
        {
            wrapper.m_autoDelete = autoDelete;
        }
    }
}
