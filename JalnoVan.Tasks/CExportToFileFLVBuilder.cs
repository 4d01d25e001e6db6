/*
 * Describes the single-file FLV export task for the task list and creates new CExportToFileFLV
 * instances.
 */
using System;

using ZennoLin.Data;



namespace JalnoVan.Tasks
{
	public class CExportToFileFLVBuilder : CExportTaskBuilder
	{
		public override CExportTaskDescriptor TaskDescriptor
		{
			get
			{
				CExportTaskDescriptor descriptor = new CExportTaskDescriptor();
				descriptor.Description = "Exports the playlist to one file, using transcoder with a selectable profile, to FLV.";
				descriptor.DisplayName = "Export to one file (FLV)";
				descriptor.ExportOneClip = true;
				// Holds the short class name, without a namespace.
				descriptor.Type = typeof(CExportToFileFLV).Name;

				return descriptor;
			}
		}

		public override IExportTask Build() 
		{
			return new CExportToFileFLV();
		}

		/// <summary>
		/// constructorValues is ignored, so both overloads return the same default task.
		/// </summary>
		public override IExportTask Build(object[] constructorValues) 
		{
			return new CExportToFileFLV();
		}

	}
}
