/*
 * Supplies the MPEG2 single-file export task to code that works through the base builder, by
 * describing the task and creating new instances of it.
 */
using System;
using ZennoLin.Data;


namespace JalnoVan.Tasks
{
    public class CExportToFileMPEG2Builder : CExportTaskBuilder
    {

        /// <summary>
        /// Get task descriptor
        /// </summary>
        public override CExportTaskDescriptor TaskDescriptor
        {
            get
            {
                // A new descriptor is built on every read, so the base class's DisplayName and
                // Type each read from their own instance.
                CExportTaskDescriptor d = new CExportTaskDescriptor();
                d.Description = "Exports the playlist to one file, using transcoder with a selectable profile, to DVD compatible MPEG2 file.";
                d.DisplayName = "Export to one file (MPEG2)";
                d.ExportOneClip = true;
                // Type holds the bare class name, with no namespace.
                d.Type = typeof(CExportToFileMPEG2).Name;
                return d;
            }
        }

        /// <summary>
        /// Build task without constructor values
        /// </summary>
        /// <returns></returns>
        public override IExportTask Build()
        {
            return new CExportToFileMPEG2();
        }


        /// <summary>
        /// Build task with constructor values
        /// </summary>
        /// <param name="constructorValues"></param>
        /// <returns></returns>
        public override IExportTask Build(object[] constructorValues)
        {
            // The passed values are not used, so the result matches the parameterless Build.
            return new CExportToFileMPEG2();
        }
    }
}
