/*
 * Delegate type the sink calls with each StatusChanged value; ComVisible(false) hides it from COM.
 */
using System.Runtime.InteropServices;

namespace AppendWMVLib
{
    [ComVisible(false)]
    public delegate void _IWMVAppendEvents_StatusChangedEventHandler(double Percents);
}
