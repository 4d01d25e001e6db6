// Stands in for the player component's ExportSettingsClass coclass: what PlayerClass.Export writes.
namespace CompositePlayerLib
{
    public class ExportSettingsClass : ExportSettings
    {
        public int AudioBitrate { get; set; }
        public int AudioSampleRate { get; set; }
        public VideoCompressionType CompressionType { get; set; }
        public double FPS { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int VideoBitrate { get; set; }
        public WMVVersion WMVVersion { get; set; }
        public int Quality { get; set; }
        public string FileName { get; set; }
    }
}
