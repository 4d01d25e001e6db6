using System;

namespace JalnoVan.Tasks
{
    /// <summary>
    /// What a builder tells about its task without building it.
    /// </summary>
    public struct CExportTaskDescriptor
    {
        public string Description;
        public string DisplayName;
        /// <summary>
        /// True when the task is offered for the export of a single clip.
        /// </summary>
        public bool ExportOneClip;
        public string Type;
    }
}
