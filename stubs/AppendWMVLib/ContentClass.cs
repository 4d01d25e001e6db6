// Stands in for the WMV-join component's ContentClass coclass: one clip to join.
namespace AppendWMVLib
{
    public class ContentClass : Content
    {
        public string FileName { get; set; }
        public double StartTime { get; set; }
        public double EndTime { get; set; }
    }
}
