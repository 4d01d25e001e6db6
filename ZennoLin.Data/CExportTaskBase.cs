/*
 * Provides a base for export jobs that hold an output directory and file, a video export profile
 * and a playlist, plus finished, running and aborted flags, and that report to listeners through
 * events. Subclasses override Execute, Abort, ShowConfig, GetTaskControl, CreateDescription and
 * Clone, and raise start, progress, frame, completion and UI events through the protected Fire
 * helpers. Serialization works by reflection over the IExportTask interface: GetObjectData writes
 * each interface property by name and the serialization constructor reads them back, so the
 * persisted set follows the interface. CTaskProgressEventArgs carries a percentage and a message
 * for progress events.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace ZennoLin.Data
{
	public class CTaskProgressEventArgs : EventArgs
	{
		private int m_Percents;
		private string m_message = "";

		public CTaskProgressEventArgs(int percents, string message)
		{
			m_Percents = percents;
			m_message = message;
		}

		public int Percents
		{
			get { return m_Percents; }
		}

		public string Message
		{
			get { return m_message; }
		}
	}

	[Serializable()]
	public class CExportTaskBase : IExportTask, ICloneable, ISerializable
	{
		#region Members
		protected string m_OutputDir = String.Empty;
		protected string m_OutputFile = String.Empty;
		protected VideoExportProfile m_Profile = new VideoExportProfile();
		protected Playlist m_Playlist;
		protected string m_Description = String.Empty;
		protected bool m_Finished = false;
		protected bool m_Running = false;
		protected bool m_Aborted = false;
		#endregion

		#region Constructors

		public CExportTaskBase()
		{
		}

		/// <summary>
		/// Restores state written by GetObjectData: each IExportTask property is looked up by name
		/// and type, and is assigned only when the stored value is non-null and the property has a
		/// setter, so absent or null entries keep the field initializers.
		/// </summary>
		protected CExportTaskBase(SerializationInfo info, StreamingContext context)
		{
			// get all public properties
			PropertyInfo[] properties = typeof(IExportTask).GetProperties();
			object value;

			foreach (PropertyInfo p in properties)
			{
				// A property with no stored entry makes GetValue throw SerializationException; it
				// is caught per property so the remaining values still load.
				try
				{
					value = info.GetValue(p.Name, p.PropertyType);
					if ((value != null) && (p.CanWrite))
					{
						p.SetValue(this, value, null);
					}
				}
				catch (SerializationException)
				{
					// value not found.
				}
			}
		}
		#endregion

		#region IExportTask Members

		public Playlist ExportPlaylist
		{
			get { return m_Playlist; }
			set { m_Playlist = value; }
		}
		public string OutputDir
		{
			get { return m_OutputDir; }
			set { m_OutputDir = value; }
		}

		public string OutputFile
		{
			get { return m_OutputFile; }
			set { m_OutputFile = value; }
		}

		public VideoExportProfile ExportProfile
		{
			get { return m_Profile; }
			set { m_Profile = value; }
		}

		public virtual IExportTaskControl GetTaskControl()
		{
			return null;
		}

		/// <summary>
		/// The base ignores TaskControl and only rebuilds the description, so overrides that read
		/// settings from the control can call this afterwards to refresh Description.
		/// </summary>
		public virtual void UpdateValues(IExportTaskControl TaskControl)
		{
			CreateDescription();
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}
		public bool Finished
		{
			get { return m_Finished; }
			set { m_Finished = value; }
		}

		public bool Aborted
		{
			get { return m_Aborted; }
			set { m_Aborted = value; }
		}

		public virtual bool ShowConfig(bool ReadOnly)
		{
			return false;
		}

		public virtual void Execute()
		{
		}

		public virtual void Abort()
		{
		}

		public bool Running
		{
			get { return m_Running; }
		}

		#endregion
		#region EventHandling

		public event TaskProgressHandler TaskProgress;
		public event EventHandler TaskCompleted;
		public event EventHandler UpdateUI;
		public event EventHandler TaskStarted;
		public event EventHandler TaskRestarted;
		public event EventHandler TaskClone;
		public event FrameProcessHandler FrameProcess;

		/// <summary>
		/// Each Fire helper checks for subscribers before invoking, because raising an event with
		/// no handlers attached would throw NullReferenceException.
		/// </summary>
		protected void FireUpdateUI()
		{
			if (UpdateUI != null)
			{
				UpdateUI(this, new EventArgs());
			}
		}

		protected void FireTaskCompleted()
		{
			if (TaskCompleted != null)
			{
				TaskCompleted(this, new EventArgs());
			}
		}

		protected void FireTaskProgress(int progress, string Message)
		{
			if (TaskProgress != null)
			{
				TaskProgress(this, new CTaskProgressEventArgs(progress, Message));
			}
		}

		protected void FireTaskStarted()
		{
			if (TaskStarted != null)
			{
				TaskStarted(this, new EventArgs());
			}
		}

		/// <summary>
		/// The argument order is swapped on the way through: FrameProcessArgs takes the bitmap
		/// first, then the position.
		/// </summary>
		protected void FireFrameProcess(double Position, System.Drawing.Bitmap bitmap)
		{
			if (FrameProcess != null)
			{
				FrameProcess(this, new
				   FrameProcessArgs(bitmap, Position));
			}
		}
		
		#endregion

		protected virtual void CreateDescription()
		{
		}

		/// <summary>
		/// Copies only OutputDir and OutputFile, then rebuilds the clone's description. An overriding
		/// Clone must copy the profile, the playlist and any other state itself, before this call.
		/// </summary>
		protected void CloneValues(IExportTask Task)
		{
			Task.OutputDir = this.OutputDir;
			Task.OutputFile = this.OutputFile;
			((CExportTaskBase)Task).CreateDescription();
		}

		#region ISerializable Members

		/// <summary>
		/// Writes the value of every IExportTask property, read through the runtime type of this
		/// instance, under the property's name; the serialization constructor reads those same
		/// names back.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// get all public properties
			PropertyInfo[] properties = typeof(IExportTask).GetProperties();
			Type type = this.GetType();

			object value;
			foreach (PropertyInfo p in properties)
			{
				value = type.GetProperty(p.Name).GetValue(this, null);
				info.AddValue(p.Name, value);
			}
		}

		#endregion

		#region ICloneable Members
		public virtual object Clone()
		{
			return null;
		}
		#endregion
	}
}
