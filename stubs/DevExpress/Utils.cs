// Stand-in for the DevExpress UI library (tool tips, image lists, appearance), written from the project's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum ToolTipLocation
    {
        BottomLeft
    }

    /// <summary>
    /// Shows hints through a Windows Forms ToolTip.
    /// </summary>
    public class ToolTipController : Component
    {
        private ToolTip m_ToolTip = new ToolTip();

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container)
        {
            container.Add(this);
        }

        public bool Rounded { get; set; }

        public int AutoPopDelay
        {
            get { return m_ToolTip.AutoPopDelay; }
            set { m_ToolTip.AutoPopDelay = value; }
        }

        public int InitialDelay
        {
            get { return m_ToolTip.InitialDelay; }
            set { m_ToolTip.InitialDelay = value; }
        }

        public int ReshowDelay
        {
            get { return m_ToolTip.ReshowDelay; }
            set { m_ToolTip.ReshowDelay = value; }
        }

        /// <summary>
        /// Shows text at a point on the screen, over the form there, for AutoPopDelay milliseconds.
        /// BottomLeft puts the hint below the point and ending at it.
        /// </summary>
        public void ShowHint(string text, ToolTipLocation location, Point screenPoint)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible && form.Bounds.Contains(screenPoint))
                {
                    if (location == ToolTipLocation.BottomLeft)
                        screenPoint.Offset(-TextRenderer.MeasureText(text, SystemFonts.DefaultFont).Width, SystemInformation.CursorSize.Height);
                    m_ToolTip.Show(text, form, form.PointToClient(screenPoint), AutoPopDelay);
                    return;
                }
            }
        }

        public void SetSuperTip(Control control, object superTip)
        {
            m_ToolTip.SetToolTip(control, superTip == null ? null : superTip.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_ToolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A list of images, stored in a .resx as its ImageStream. TransparentColor turns that colour
    /// of the images transparent at EndInit.
    /// </summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private List<Image> m_Images = new List<Image>();

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container.Add(this);
        }

        public List<Image> Images
        {
            get { return m_Images; }
        }

        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(m_Images); }
            set
            {
                m_Images.Clear();
                m_Images.AddRange(value.GetImages());
            }
        }

        public Color TransparentColor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (TransparentColor.IsEmpty)
                return;
            foreach (Image image in m_Images)
            {
                Bitmap bitmap = image as Bitmap;
                if (bitmap != null)
                    bitmap.MakeTransparent(TransparentColor);
            }
        }
    }

    /// <summary>
    /// The images of an ImageCollection as PNG data, serializable into a .resx.
    /// </summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        private byte[][] m_Images;

        internal ImageCollectionStreamer(List<Image> images)
        {
            m_Images = new byte[images.Count][];
            for (int i = 0; i < images.Count; i++)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    images[i].Save(stream, ImageFormat.Png);
                    m_Images[i] = stream.ToArray();
                }
            }
        }

        internal Image[] GetImages()
        {
            Image[] images = new Image[m_Images.Length];
            for (int i = 0; i < m_Images.Length; i++)
            {
                // GDI+ reads the image's stream as long as the image lives, so it stays open.
                images[i] = new Bitmap(new MemoryStream(m_Images[i]));
            }
            return images;
        }
    }

    /// <summary>
    /// Colours of a control; Changed tells the control to apply them.
    /// </summary>
    public class AppearanceObject
    {
        private Color m_BackColor;
        private Color m_BorderColor;

        internal event EventHandler Changed;

        public Color BackColor
        {
            get { return m_BackColor; }
            set
            {
                m_BackColor = value;
                OnChanged();
            }
        }

        public Color BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                m_BorderColor = value;
                OnChanged();
            }
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
