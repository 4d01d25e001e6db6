using System;

using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    /// <summary>
    /// Describes and creates CExportToFile tasks.
    /// </summary>
    public class CExportToFileBuilder : CExportTaskBuilder
    {

        /// <summary>
        /// Gets the task's meta data. The meta data is stored in a struct
        /// so that it can be accessed without instantiating the task itself
        /// </summary>
        public override CExportTaskDescriptor TaskDescriptor
        {
            get
            {
                // A new descriptor is built on every read.
                CExportTaskDescriptor t = new CExportTaskDescriptor();
                t.Description = "Exports the playlist to one file, using transcoder with a selectable profile, to Windows Media Format.";
                t.DisplayName = "Export to one file (WMV)";
                t.ExportOneClip = true;
                // Holds the short class name, not the namespace-qualified one.
                t.Type = typeof(CExportToFile).Name;
                return t;
            }
        }

        /// <summary>
        /// Builds an exportTask in its default state.
        /// </summary>
        /// <remarks>
        /// A default state can be considered as the first time the
        /// export task is built, with no playlist, no export profile,
        /// no output directory, etc. 
        /// The export task description should already be created
        /// </remarks>
        public override IExportTask Build()
        {
            // The constructor builds the description.
            return new CExportToFile();
        }

        /// <summary>
        /// Builds an exportTask.
        /// </summary>
        /// <remarks>
        /// The constructor values are not used; the task is built
        /// in its default state.
        /// The export task description should already be created
        /// </remarks>
        /// <param name="constructorValues"></param>
        public override IExportTask Build(object[] constructorValues)
        {
            return new CExportToFile();
        }



    }



}
