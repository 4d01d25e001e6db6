/*
 * Declares a dispatch-only COM interface whose single StatusChanged member, DispId 1, delivers a
 * double to whichever object implements it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AppendWMVLib
{
    [ComImport]
    [Guid("5099B40B-A034-463B-B1E1-C755188DD400")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IWMVAppendEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void StatusChanged(double Percents);
    }
}
