using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZennoLin.Data {
    /// <summary>
    /// Output settings of an export. ProfileContainer keeps one XML file per profile in the folder
    /// of its compression type; tasks carry a clone of it through BinaryFormatter.
    /// </summary>
    [Serializable]
    public class VideoExportProfile : ICloneable {
        private string m_ProfileName = string.Empty;
        private CompressionTypes m_CompressionType = CompressionTypes.Wmv;
        private int m_Width = 320;
        private int m_Height = 240;
        private double m_FPS = 25;
        private int m_VideoBitrate = 500;
        private int m_Quality = 75;
        private WMVType m_WMVVersion = WMVType.WMV_Version_9;
        private int m_AudioBitrate = 64;
        private int m_AudioSampleRate = 44100;

        public VideoExportProfile() {
        }

        /// <summary>
        /// Renamed through frmProfileName, which also renames the file, so the grid only shows it.
        /// </summary>
        [ReadOnly(true)]
        public string ProfileName {
            get { return m_ProfileName; }
            set { m_ProfileName = value; }
        }

        [TypeConverter(typeof(ProfileTypeConverter))]
        public CompressionTypes CompressionType {
            get { return m_CompressionType; }
            set { m_CompressionType = value; }
        }

        [Description("Frame width in pixels.")]
        public int Width {
            get { return m_Width; }
            set { m_Width = value; }
        }

        [Description("Frame height in pixels.")]
        public int Height {
            get { return m_Height; }
            set { m_Height = value; }
        }

        [TypeConverter(typeof(ProfileTypeConverter))]
        [Description("Frames per second.")]
        public double FPS {
            get { return m_FPS; }
            set { m_FPS = value; }
        }

        [Description("Video bitrate in kbit/s.")]
        public int VideoBitrate {
            get { return m_VideoBitrate; }
            set { m_VideoBitrate = value; }
        }

        [Description("Video quality, 0 to 100.")]
        public int Quality {
            get { return m_Quality; }
            set { m_Quality = value; }
        }

        [TypeConverter(typeof(ProfileTypeConverter))]
        public WMVType WMVVersion {
            get { return m_WMVVersion; }
            set { m_WMVVersion = value; }
        }

        [TypeConverter(typeof(ProfileTypeConverter))]
        [Description("Audio bitrate in kbit/s.")]
        public int AudioBitrate {
            get { return m_AudioBitrate; }
            set { m_AudioBitrate = value; }
        }

        [TypeConverter(typeof(ProfileTypeConverter))]
        [Description("Audio sample rate in Hz.")]
        public int AudioSampleRate {
            get { return m_AudioSampleRate; }
            set { m_AudioSampleRate = value; }
        }

        public object Clone() {
            return MemberwiseClone();
        }

        /// <summary>
        /// Same handling as Playlist.Save: open failures propagate, serialization errors are shown
        /// and make Save return false.
        /// </summary>
        public bool Save(string FileName) {
            FileStream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write);
            try {
                XmlSerializer ser = new XmlSerializer(typeof(VideoExportProfile));
                ser.Serialize(stream, this);
                return true;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "ZennoLin Player");
                return false;
            } finally {
                stream.Close();
            }
        }

        /// <summary>
        /// Returns null for a file that does not hold a profile, so LoadProfiles skips it.
        /// </summary>
        public static VideoExportProfile Load(string FileName) {
            VideoExportProfile profile = null;
            try {
                using (FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read)) {
                    XmlSerializer ser = new XmlSerializer(typeof(VideoExportProfile));
                    profile = (VideoExportProfile)ser.Deserialize(stream);
                }
            } catch {
            }
            return profile;
        }
    }
}
