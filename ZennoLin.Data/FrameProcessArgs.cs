/*
 * Immutable event payload pairing one frame bitmap with its play position, created by
 * CExportTaskBase.FireFrameProcess.
 */
using System;
using System.Drawing;

namespace ZennoLin.Data
{
	public class FrameProcessArgs : System.EventArgs
	{
		private Bitmap m_FrameImage;
		private double m_PlayPosition;

		public FrameProcessArgs(Bitmap image, double position)
		{
			m_FrameImage = image;
			m_PlayPosition = position;
		}

		public Bitmap FrameImage
		{
			get { return m_FrameImage; }
		}

		public double PlayPosition
		{
			get { return m_PlayPosition; }
		}
	}
}
