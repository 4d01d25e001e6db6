/*
 * Declares the managed view of a dual COM interface. Calls to its eight methods go through the
 * runtime's COM interop into unmanaged code and are bound by their DispId values. Each attribute
 * sets how a parameter is marshaled.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AppendWMVLib
{
    [Guid("E45F4C67-6170-4093-855E-51F26DD48E2B")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IWMVAppend
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Open();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        bool CompareProfiles();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Configure([MarshalAs(UnmanagedType.BStr)] string OutputFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Start();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Exit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void AddContent([In][MarshalAs(UnmanagedType.Interface)] Content pContent);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void ResetContents();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        double GetProgress();
    }
}
