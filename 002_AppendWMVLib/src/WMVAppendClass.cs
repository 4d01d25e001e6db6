using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AppendWMVLib
{
    /// <summary>
    /// ComSourceInterfaces exposes the component's StatusChanged callback as a .NET event through
    /// _IWMVAppendEvents_Event.
    /// </summary>
    [ComSourceInterfaces(typeof(_IWMVAppendEvents))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("A711459A-9D5E-4506-870C-176BFA2B560A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class WMVAppendClass : IWMVAppend, WMVAppend, _IWMVAppendEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Open();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern bool CompareProfiles();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Configure([MarshalAs(UnmanagedType.BStr)] string OutputFile);

        /// <summary>
        /// Starts the join; progress comes through StatusChanged or GetProgress.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Start();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Exit();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void AddContent([In][MarshalAs(UnmanagedType.Interface)] Content pContent);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void ResetContents();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern double GetProgress();
    }
}
