using System;
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    /// <summary>
    /// Base for builders listed in the export list; name and type come from the descriptor each
    /// builder supplies.
    /// </summary>
    public abstract class CExportTaskBuilder : IBaseBuilder<IExportTask>
    {
        /// <summary>
        /// Get task descriptor
        /// </summary>
        public abstract CExportTaskDescriptor TaskDescriptor
        {
            get;
        }

        /// <summary>
        /// Get display name for task
        /// </summary>
        public string DisplayName
        {
            get
            {
                // A new descriptor is built on every read, so this value always matches the
                // subclass descriptor.
                return TaskDescriptor.DisplayName;
            }
        }

        /// <summary>
        /// Get type for task
        /// </summary>
        public string Type
        {
            get
            {
                return TaskDescriptor.Type;
            }
        }

        /// <summary>
        /// Build 
        /// </summary>
        /// <returns></returns>
        public abstract IExportTask Build();


        /// <summary>
        /// Build from constructor values
        /// </summary>
        /// <param name="constructorValues"></param>
        /// <returns></returns>
        public abstract IExportTask Build(object[] constructorValues);

        /// <summary>
        /// Explicit interface members forward to the abstract overloads so callers through the
        /// generic builder interface reach the subclass build.
        /// </summary>
        IExportTask IBaseBuilder<IExportTask>.Build()
        {
            return this.Build();
        }

        IExportTask IBaseBuilder<IExportTask>.Build(object[] constructorValues)
        {
            return this.Build(constructorValues);
        }



    }
}
