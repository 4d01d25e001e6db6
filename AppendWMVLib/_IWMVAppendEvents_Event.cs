using System.Runtime.InteropServices;

namespace AppendWMVLib
{
    /// <summary>
    /// StatusChanged as a .NET event; _IWMVAppendEvents_EventProvider connects each handler to the
    /// component.
    /// </summary>
    [ComEventInterface(typeof(_IWMVAppendEvents), typeof(_IWMVAppendEvents_EventProvider))]
    [ComVisible(false)]
    public interface _IWMVAppendEvents_Event
    {
        event _IWMVAppendEvents_StatusChangedEventHandler StatusChanged;
    }
}
