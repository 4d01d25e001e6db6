namespace AppendWMVLib
{
    /// <summary>
    /// One clip to join: the part of FileName from StartTime to EndTime, in seconds.
    /// </summary>
    public interface Content
    {
        string FileName { get; set; }
        double StartTime { get; set; }
        double EndTime { get; set; }
    }
}
