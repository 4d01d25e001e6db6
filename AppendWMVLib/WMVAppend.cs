namespace AppendWMVLib
{
    /// <summary>
    /// The coclass interface WMVAppendClass implements.
    /// </summary>
    public interface WMVAppend : IWMVAppend
    {
    }
}
