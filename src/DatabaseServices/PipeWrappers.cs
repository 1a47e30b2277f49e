/*
 * Managed classes here stand for native piping database objects: pipes, fittings, custom fittings,
 * flex pipes, their styles and style dictionaries, system definitions, and rise/drop and catalog
 * preference styles. Each class turns its UnmanagedObject handle into a typed native pointer
 * through GetImpObj. The ConvertFrom methods pass this object's pointer and another wrapper's
 * pointer, or null, to a native routine and route its status through Interop.Check. Part routing
 * preferences carry the real logic. PartRoutingPreferencesDefinition lazily builds one
 * PartRoutingPreferenceItemCollection, which stores only its definition and sends every count,
 * lookup, insert and removal to native calls on that definition's pointer. Items read back are
 * wrapped by RXObject.Create with autoDelete off, and an enumerator walks the collection by index,
 * reading Count at each step.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.Runtime;
using Autodesk.Aec.Building.DatabaseServices;

namespace Autodesk.Aec.Building.Piping.DatabaseServices
{
    /// <summary>
    /// Wraps the native pipe class named in the attribute; the only state it uses is the handle
    /// read through UnmanagedObject on the base class.
    /// </summary>
    [WrapperAttribute("AecbDbPipe")]
    public class Pipe : Segment
    {
        /// <summary>
        /// The cast reinterprets the handle without any type check, so callers rely on this wrapper
        /// having been built over a native object of this exact type.
        /// </summary>
        internal unsafe AecbDbPipe* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            // Keeps this wrapper reachable until the handle has been read, so it can't be
            // collected mid-read; callers that go on to use the pointer add their own KeepAlive
            // after the native call.
            GC.KeepAlive(this);

            return (AecbDbPipe*)native;
        }

        /// <summary>
        /// Hands the pointer and autoDelete flag straight to the base class; the U1 attribute
        /// marshals the flag as a single byte, as on every constructor here.
        /// </summary>
        protected internal Pipe(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Passes this pipe's native pointer and the source segment's pointer to Module1.acb and
        /// routes the returned status through Interop.Check. A null segment is not rejected here;
        /// it reaches the native call as a null pointer.
        /// </summary>
        public unsafe void ConvertFrom(Segment segment)
        {
            AcDbCurve* curve;
            if (segment != null)
            {
                IntPtr pointer = segment.UnmanagedObject;
                // The handle is cast to AcDbCurve* here and to AecbDbSegment* at the call; both
                // are plain pointer casts, so the native routine receives the segment's handle
                // unchanged.
                curve = (AcDbCurve*)pointer.ToPointer();
            }
            else
            {
                curve = null;
            }
            Interop.Check(Module1.acb(GetImpObj(), (AecbDbSegment*)curve));
            // Keeps this wrapper alive past the native call, since only its raw pointer was handed
            // down.
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wraps the native pipe style; it adds typed pointer access to SegmentStyle and nothing else.
    /// </summary>
    [WrapperAttribute("AecbDbPipeStyle")]
    public class PipeStyle : SegmentStyle
    {
        internal unsafe AecbDbPipeStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeStyle*)native;
        }

        protected internal PipeStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native dictionary holding pipe styles, adding only typed pointer access to the
    /// base Dictionary.
    /// </summary>
    [WrapperAttribute("AecbDictPipeStyle")]
    public class DictionaryPipeStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipeStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipeStyle*)native;
        }

        protected internal DictionaryPipeStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native pipe fitting on top of the shared Fitting wrapper.
    /// </summary>
    [WrapperAttribute("AecbDbPipeFitting")]
    public class PipeFitting : Fitting
    {
        internal unsafe AecbDbPipeFitting* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeFitting*)native;
        }

        protected internal PipeFitting(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Follows the same steps as Pipe.ConvertFrom, but the fitting's handle goes to Module1.ack
        /// as an AecbDbFitting*. A null fitting becomes a null pointer.
        /// </summary>
        public unsafe void ConvertFrom(Fitting fitting)
        {
            AcDbCurve* curve;
            if (fitting != null)
            {
                IntPtr pointer = fitting.UnmanagedObject;
                curve = (AcDbCurve*)pointer.ToPointer();
            }
            else
            {
                curve = null;
            }
            Interop.Check(Module1.ack(GetImpObj(), (AecbDbFitting*)curve));
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wraps the native pipe fitting style; the dictionary class below holds the collection of
    /// these styles.
    /// </summary>
    [WrapperAttribute("AecbDbPipeFittingStyle")]
    public class PipeFittingStyle : FittingStyle
    {
        internal unsafe AecbDbPipeFittingStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeFittingStyle*)native;
        }

        protected internal PipeFittingStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    [WrapperAttribute("AecbDictPipeFittingStyle")]
    public class DictionaryPipeFittingStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipeFittingStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipeFittingStyle*)native;
        }

        protected internal DictionaryPipeFittingStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native custom pipe fitting, which derives from MultiSegment rather than Fitting.
    /// </summary>
    [WrapperAttribute("AecbDbPipeCustomFitting")]
    public class PipeCustomFitting : MultiSegment
    {
        internal unsafe AecbDbPipeCustomFitting* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeCustomFitting*)native;
        }

        protected internal PipeCustomFitting(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Passes this object's pointer and the multi-segment's handle, cast to
        /// AecbDbMultiSegment*, to Module1.acp. The status goes through Interop.Check, and null
        /// goes down as a null pointer.
        /// </summary>
        public unsafe void ConvertFrom(MultiSegment multiSegment)
        {
            AcDbCurve* curve;
            if (multiSegment != null)
            {
                IntPtr pointer = multiSegment.UnmanagedObject;
                curve = (AcDbCurve*)pointer.ToPointer();
            }
            else
            {
                curve = null;
            }
            Interop.Check(Module1.acp(GetImpObj(), (AecbDbMultiSegment*)curve));
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wraps the native style for custom pipe fittings, built on MultiSegmentStyle.
    /// </summary>
    [WrapperAttribute("AecbDbPipeCustomFittingStyle")]
    public class PipeCustomFittingStyle : MultiSegmentStyle
    {
        internal unsafe AecbDbPipeCustomFittingStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeCustomFittingStyle*)native;
        }

        protected internal PipeCustomFittingStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    [WrapperAttribute("AecbDictPipeCustomFittingStyle")]
    public class DictionaryPipeCustomFittingStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipeCustomFittingStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipeCustomFittingStyle*)native;
        }

        protected internal DictionaryPipeCustomFittingStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native flexible pipe, which, like the custom fitting, is a MultiSegment.
    /// </summary>
    [WrapperAttribute("AecbDbPipeFlex")]
    public class PipeFlex : MultiSegment
    {
        internal unsafe AecbDbPipeFlex* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeFlex*)native;
        }

        protected internal PipeFlex(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Follows the same steps as the custom fitting's ConvertFrom, but calls Module1.acu with
        /// this flex pipe's pointer.
        /// </summary>
        public unsafe void ConvertFrom(MultiSegment multiSegment)
        {
            AcDbCurve* curve;
            if (multiSegment != null)
            {
                IntPtr pointer = multiSegment.UnmanagedObject;
                curve = (AcDbCurve*)pointer.ToPointer();
            }
            else
            {
                curve = null;
            }
            Interop.Check(Module1.acu(GetImpObj(), (AecbDbMultiSegment*)curve));
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wraps the native flex pipe style.
    /// </summary>
    [WrapperAttribute("AecbDbPipeFlexStyle")]
    public class PipeFlexStyle : MultiSegmentStyle
    {
        internal unsafe AecbDbPipeFlexStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeFlexStyle*)native;
        }

        protected internal PipeFlexStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }


    /// <summary>
    /// Wraps the native dictionary of flex pipe styles.
    /// </summary>
    [WrapperAttribute("AecbDictPipeFlexStyle")]
    public class DictionaryPipeFlexStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipeFlexStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipeFlexStyle*)native;
        }

        protected internal DictionaryPipeFlexStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native pipe system definition on top of SystemDefinition.
    /// </summary>
    [WrapperAttribute("AecbDbPipeSystemDef")]
    public class PipeSystemDefinition : SystemDefinition
    {
        internal unsafe AecbDbPipeSystemDef* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeSystemDef*)native;
        }

        protected internal PipeSystemDefinition(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }


    /// <summary>
    /// Sealed, unlike most wrappers here, so no further managed subclass can extend this dictionary
    /// of pipe system definitions.
    /// </summary>
    [WrapperAttribute("AecbDictPipeSystemDef")]
    public sealed class DictionaryPipeSystemDefinition : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipeSystemDef* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipeSystemDef*)native;
        }

        protected internal DictionaryPipeSystemDefinition(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Owns the routing preference items through its native object; managed code reaches them only
    /// through the PartRoutingPreferenceItems collection.
    /// </summary>
    [WrapperAttribute("AecbDbPartRoutingPreferencesDef")]
    public class PartRoutingPreferencesDefinition : Autodesk.Aec.Building.DatabaseServices.DictionaryRecord
    {

        /// <summary>
        /// Cached collection view, created on first read. It holds no items of its own, only a
        /// reference back to this definition.
        /// </summary>
        private PartRoutingPreferenceItemCollection m_pPrefItems;

        internal unsafe AecbDbPartRoutingPreferencesDef* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPartRoutingPreferencesDef*)native;
        }

        protected internal PartRoutingPreferencesDefinition(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        [Category("Miscellaneous")]
        public PartRoutingPreferenceItemCollection PartRoutingPreferenceItems
        {
            get
            {
                // Lazy creation means every read of PartRoutingPreferenceItems on this wrapper
                // returns the same collection object.
                if (m_pPrefItems == null)
                {
                    m_pPrefItems = new PartRoutingPreferenceItemCollection(this);
                }

                return m_pPrefItems;
            }
        }
    }

    /// <summary>
    /// A non-generic IList view whose contents live entirely in the native definition. Every member
    /// calls into the native definition through m_pDefinition.GetImpObj(), so the results always
    /// reflect the native state at that moment.
    /// </summary>
    public class PartRoutingPreferenceItemCollection : System.Collections.IList
    {
        /// <summary>
        /// The definition whose native pointer every member of this collection uses; set once in
        /// the constructor.
        /// </summary>
        private Autodesk.Aec.Building.Piping.DatabaseServices.PartRoutingPreferencesDefinition m_pDefinition;

        internal PartRoutingPreferenceItemCollection(Autodesk.Aec.Building.Piping.DatabaseServices.PartRoutingPreferencesDefinition definition)
        {
            m_pDefinition = definition;
        }

        /// <summary>
        /// Forwards to the explicit ICollection.CopyTo, so the typed overload gets the same
        /// argument checks.
        /// </summary>
        public void CopyTo(PartRoutingPreferenceItem[] array, int start)
        {
            ((System.Collections.ICollection)this).CopyTo(array, start);
        }

        /// <summary>
        /// Rejects a null array, an array of rank other than 1, and an index outside the array. For
        /// example, with Count 3, index 2 and an array of length 5, 3 + 2 = 5 is not more than 5,
        /// so the items land in slots 2, 3 and 4; a length-4 array throws ArgumentException.
        /// </summary>
        void System.Collections.ICollection.CopyTo(System.Array array, int index)
        {
            if (null == array)
            {
                throw new System.ArgumentNullException("array");
            }

            if (1 != array.Rank)
            {
                throw new System.ArgumentException(null, "array");
            }

            // Because the index must be below array.Length, an index equal to the length throws
            // ArgumentOutOfRangeException even when Count is 0.
            if (index >= 0 && index < array.Length)
            {
                if ((Count + index) > array.Length)
                {
                    throw new System.ArgumentException();
                }

                // Each pass reads Count twice, once in the loop test and once in the indexer's
                // range check, and fetches the item natively.
                for (int i = 0; i < Count; i++)
                {
                    array.SetValue(this[i], i + index);
                }

                GC.KeepAlive(this);
            }
            else
            {
                throw new System.ArgumentOutOfRangeException("index");
            }
        }

        /// <summary>
        /// No synchronization object is offered, and IsSynchronized is false, so callers that share
        /// the collection across threads must lock on an object of their own.
        /// </summary>
        object System.Collections.ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reports the list as growable and writable, matching Add, Insert and RemoveAt, which all
        /// change the native definition.
        /// </summary>
        bool System.Collections.IList.IsFixedSize
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        bool System.Collections.IList.IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Hands the item's native pointer to the definition through Module1.adx and checks the
        /// status. Then it turns off autoDelete on the item wrapper, so that wrapper no longer
        /// deletes the native item itself.
        /// </summary>
        public unsafe int Add(PartRoutingPreferenceItem item)
        {
            Interop.Check(Module1.adx(m_pDefinition.GetImpObj(), item.GetImpObj()));
            Interop.SetAutoDelete(item, false);
            GC.KeepAlive(this);

            // Returns the last index after the add; for example, a list that now counts 3 returns
            // 2.
            return Count - 1;
        }

        /// <summary>
        /// A value of another type fails the cast with InvalidCastException. A null passes the cast
        /// and then fails with NullReferenceException when GetImpObj is called on it.
        /// </summary>
        int System.Collections.IList.Add(object value)
        {
            return Add((PartRoutingPreferenceItem)value);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Contains(PartRoutingPreferenceItem item)
        {
            return -1 != IndexOf(item);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool System.Collections.IList.Contains(object value)
        {
            return -1 != IndexOf((PartRoutingPreferenceItem)value);
        }

        /// <summary>
        /// Matches items by native pointer, not by wrapper reference, so two separate wrappers over
        /// the same native item count as equal. Count is read once before the loop, and -1 comes
        /// back on no match, including on an empty list.
        /// </summary>
        public unsafe int IndexOf(PartRoutingPreferenceItem item)
        {
            AecbPartRoutingPreferenceItem* nativeItem = item.GetImpObj();
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                // Each comparison builds a wrapper through the indexer just to read its pointer,
                // so a search costs one native lookup per item it passes.
                if (this[i].GetImpObj() == nativeItem)
                {
                    return i;
                }
            }

            GC.KeepAlive(this);
            return -1;
        }

        int System.Collections.IList.IndexOf(object value)
        {
            return IndexOf((PartRoutingPreferenceItem)value);
        }


        /// <summary>
        /// The index goes to Module1.adw without a managed range check, so the native call decides
        /// what is valid and reports it through Interop.Check. As in Add, autoDelete is then turned
        /// off for the item.
        /// </summary>
        public unsafe void Insert(int index, PartRoutingPreferenceItem item)
        {
            Interop.Check(Module1.adw(m_pDefinition.GetImpObj(), index, item.GetImpObj()));
            Interop.SetAutoDelete(item, false);
            GC.KeepAlive(this);
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            Insert(index, (PartRoutingPreferenceItem)value);
        }

        /// <summary>
        /// Removes the first native match found by IndexOf. An item that is not in the list is
        /// ignored without error.
        /// </summary>
        public void Remove(PartRoutingPreferenceItem item)
        {
            int index = IndexOf(item);
            if (-1 != index)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// The object overload repeats the typed steps after a cast, so a wrong type throws
        /// InvalidCastException before any search.
        /// </summary>
        void System.Collections.IList.Remove(object value)
        {
            int index = IndexOf((PartRoutingPreferenceItem)value);
            if (-1 != index)
            {
                RemoveAt(index);
            }
        }


        /// <summary>
        /// Both accessors delegate to the typed indexer, which does the range checks.
        /// </summary>
        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (PartRoutingPreferenceItem)value;
            }
        }

        /// <summary>
        /// The enumerator reads through this collection's indexer and does not copy the items
        /// first.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new PartRoutingPreferenceItemCollectionEnumerator(this);
        }

        /// <summary>
        /// Asks the native definition for its item count on every read; nothing is cached on the
        /// managed side.
        /// </summary>
        [Category("Miscellaneous")]
        public unsafe int Count
        {
            get
            {
                int count = Module1.adz(m_pDefinition.GetImpObj());
                GC.KeepAlive(this);

                return count;
            }
        }

        [Category("Miscellaneous")]
        public unsafe PartRoutingPreferenceItem this[int index]
        {
            // Range-checks against a fresh Count: with Count 2, indices 0 and 1 pass and 2 throws
            // ArgumentOutOfRangeException. A null native result is returned as null rather than
            // thrown.
            get
            {
                AecbPartRoutingPreferenceItem* nativeItem;
                if (index >= 0 && index < Count)
                {
                    nativeItem = Module1.ady(m_pDefinition.GetImpObj(), index);
                    if (nativeItem != null)
                    {
                        // Wraps the native item with autoDelete false, so the returned wrapper
                        // does not delete the item the definition still holds.
                        PartRoutingPreferenceItem item = (PartRoutingPreferenceItem)RXObject.Create((IntPtr)nativeItem, false);
                        GC.KeepAlive(this);

                        return item;
                    }

                    GC.KeepAlive(this);
                    return null;
                }

                throw new System.ArgumentOutOfRangeException("index");
            }
            // Replaces by removing then inserting at the same index. In a list of 4, setting index
            // 3 drops the count to 3, and Insert then puts the new item at 3, the end.
            set
            {
                if (index >= 0 && index < Count)
                {
                    RemoveAt(index);
                    Insert(index, value);
                }
                else
                {
                    throw new System.ArgumentOutOfRangeException("index");
                }
            }
        }

        /// <summary>
        /// Passes the caller's index straight to Module1.adv with no managed range check; Remove
        /// and the indexer setter supply valid indices before calling it.
        /// </summary>
        public unsafe void RemoveAt(int index)
        {
            Module1.adv(m_pDefinition.GetImpObj(), index);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Empties the native list in one call and checks the status; wrappers handed out earlier
        /// are not touched on the managed side.
        /// </summary>
        public unsafe void Clear()
        {
            Interop.Check(Module1.adu(m_pDefinition.GetImpObj()));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Looks up an item for the given size through Module1.adt. A null native result comes back
        /// as null.
        /// </summary>
        public unsafe PartRoutingPreferenceItem GetItemBySizeExactMatch(double size)
        {
            AecbPartRoutingPreferenceItem* nativeItem = Module1.adt(m_pDefinition.GetImpObj(), size);
            if (nativeItem != null)
            {
                PartRoutingPreferenceItem item = (PartRoutingPreferenceItem)RXObject.Create((IntPtr)nativeItem, false);
                GC.KeepAlive(this);

                return item;
            }

            GC.KeepAlive(this);
            return null;
        }

        /// <summary>
        /// Works like the exact-match lookup but calls Module1.ads instead; both return null rather
        /// than throwing when the native side yields no item.
        /// </summary>
        public unsafe PartRoutingPreferenceItem GetItemBySizeInterval(double size)
        {
            AecbPartRoutingPreferenceItem* nativeItem = Module1.ads(m_pDefinition.GetImpObj(), size);
            if (nativeItem != null)
            {
                PartRoutingPreferenceItem item = (PartRoutingPreferenceItem)RXObject.Create((IntPtr)nativeItem, false);
                GC.KeepAlive(this);

                return item;
            }

            GC.KeepAlive(this);
            return null;
        }
    }

    /// <summary>
    /// Reuses the whole routing-preferences definition, including its item collection, for the
    /// pipe-specific native style.
    /// </summary>
    [WrapperAttribute("AecbDbPipePartRoutingPreferencesStyle")]
    public class PipePartRoutingPreferencesStyle : PartRoutingPreferencesDefinition
    {
        /// <summary>
        /// Hides the base GetImpObj with new and only narrows the pointer type. KeepAlive happens
        /// in the base call, and a call through a base-typed reference still gets the base pointer
        /// type.
        /// </summary>
        internal new unsafe AecbDbPipePartRoutingPreferencesStyle* GetImpObj()
        {
            return (AecbDbPipePartRoutingPreferencesStyle*)base.GetImpObj();
        }

        protected internal PipePartRoutingPreferencesStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native dictionary of pipe routing preference styles.
    /// </summary>
    [WrapperAttribute("AecbDictPipePartRoutingPreferencesStyle")]
    public class DictionaryPipePartRoutingPreferencesStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipePartRoutingPreferencesStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipePartRoutingPreferencesStyle*)native;
        }

        protected internal DictionaryPipePartRoutingPreferencesStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps a single routing preference entry; the collection above hands these out and compares
    /// them by their native pointers.
    /// </summary>
    [WrapperAttribute("AecbPartRoutingPreferenceItem")]
    public class PartRoutingPreferenceItem : Autodesk.Aec.DatabaseServices.ImpObject
    {
        internal unsafe AecbPartRoutingPreferenceItem* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbPartRoutingPreferenceItem*)native;
        }

        protected internal PartRoutingPreferenceItem(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Read-only; each read asks the native item again and builds a new managed string.
        /// </summary>
        [Category("Miscellaneous")]
        public unsafe string Description
        {
            get
            {
                // Gets a native string object through Module1.adq, takes its characters through
                // Module1.adi, and copies them into a managed string.
                ATL.y* text = Module1.adq(GetImpObj());
                string description = new string(Module1.adi(text));
                GC.KeepAlive(this);

                return description;
            }
        }
    }
}

/// <summary>
/// Walks a PartRoutingPreferenceItemCollection by index, holding only the collection and a cursor.
/// Items are not copied first, so adds or removals during enumeration change what later steps see.
/// </summary>
internal class PartRoutingPreferenceItemCollectionEnumerator : System.Collections.IEnumerator
{
    private Autodesk.Aec.Building.Piping.DatabaseServices.PartRoutingPreferenceItemCollection m_col;
    /// <summary>
    /// Cursor into the collection; -1 means it is before the first item, as after construction or
    /// Reset.
    /// </summary>
    private int m_i;

    [Category("PartRoutingPreferenceItemCollectionEnumerator")]
    object System.Collections.IEnumerator.Current
    {
        get
        {
            return Current;
        }
    }

    public PartRoutingPreferenceItemCollectionEnumerator(Autodesk.Aec.Building.Piping.DatabaseServices.PartRoutingPreferenceItemCollection col)
    {
        m_col = col;
        m_i = -1;
    }

    /// <summary>
    /// Looks up the item at the cursor through the collection's indexer. Reading Current before the
    /// first MoveNext, with the cursor at -1, or after MoveNext has returned false throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    [Category("Miscellaneous")]
    public Autodesk.Aec.Building.Piping.DatabaseServices.PartRoutingPreferenceItem Current
    {
        get
        {
            Autodesk.Aec.Building.Piping.DatabaseServices.PartRoutingPreferenceItem item = m_col[m_i];
            GC.KeepAlive(this);

            return item;
        }
    }

    /// <summary>
    /// Advances first, then compares with a freshly read Count. With 2 items, calls return true,
    /// true, false as the cursor goes 0, 1, 2, and it keeps rising on further calls.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        ++m_i;
        bool hasCurrent = m_i < m_col.Count;
        GC.KeepAlive(this);

        return hasCurrent;
    }

    /// <summary>
    /// Sets the cursor back before the first item, so the next MoveNext lands on index 0.
    /// </summary>
    public virtual void Reset()
    {
        m_i = -1;
    }
}


namespace Autodesk.Aec.Building.Piping.DatabaseServices
{
    /// <summary>
    /// Sealed wrapper for the native pipe rise/drop style, built on the multi-view part definition.
    /// </summary>
    [WrapperAttribute("AecbDbPipeRiseDropStyle")]
    public sealed class PipeRiseDropStyle : Autodesk.Aec.Building.DatabaseServices.MultiViewPartBaseDefinition
    {
        internal unsafe AecbDbPipeRiseDropStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipeRiseDropStyle*)native;
        }

        protected internal PipeRiseDropStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Sealed wrapper for the native dictionary of rise/drop styles.
    /// </summary>
    [WrapperAttribute("AecbDictPipeRiseDropStyle")]
    public sealed class DictionaryPipeRiseDropStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipeRiseDropStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipeRiseDropStyle*)native;
        }

        protected internal DictionaryPipeRiseDropStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native pipe part catalog preference style on top of
    /// PartCatalogPreferenceDefinition.
    /// </summary>
    [WrapperAttribute("AecbDbPipePartCatPrefStyle")]
    public class PipePartCatalogPreferenceStyle : PartCatalogPreferenceDefinition
    {
        internal unsafe AecbDbPipePartCatPrefStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDbPipePartCatPrefStyle*)native;
        }

        protected internal PipePartCatalogPreferenceStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Wraps the native dictionary of part catalog preference styles; like the other dictionaries
    /// here, it adds only typed pointer access.
    /// </summary>
    [WrapperAttribute("AecbDictPipePartCatPrefStyle")]
    public class DictionaryPipePartCatalogPreferenceStyle : Autodesk.Aec.DatabaseServices.Dictionary
    {
        internal unsafe AecbDictPipePartCatPrefStyle* GetImpObj()
        {
            IntPtr pointer = UnmanagedObject;
            void* native = pointer.ToPointer();
            GC.KeepAlive(this);

            return (AecbDictPipePartCatPrefStyle*)native;
        }

        protected internal DictionaryPipePartCatalogPreferenceStyle(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }
}
