/*
 * Keeps the queue of export tasks as a list that the binary formatter writes to, and reads back
 * from, a Tasks.dat file in a subfolder of the user's application-data folder. Each IList member
 * passes straight to the private List, so indexing, order and duplicates behave as in List<T>.
 * Read and Save build the same path and store the whole object as one unit, Paused flag included.
 * Reorder moves an entry within the list.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

namespace ZennoLin.Data
{
    [Serializable]
    public class CExportTaskList : IExportTaskList, IList<IExportTask>
    {
        public int IndexOf(IExportTask item)
        {
            return m_TasksList.IndexOf(item);
        }
        public void Insert(int index, IExportTask item)
        {
            m_TasksList.Insert(index, item);
        }
        public void RemoveAt(int index)
        {
            m_TasksList.RemoveAt(index);
        }

        /// <summary>
        /// Backing store for every list member; as a private field of a serializable class it is
        /// written and restored with the object.
        /// </summary>
        private List<IExportTask> m_TasksList = new List<IExportTask>();

        public IExportTask this[int index]
        {
            get
            {
                return m_TasksList[index];
            }
            set
            {
                m_TasksList[index] = value;
            }
        }

        public void Add(IExportTask item)
        {
            m_TasksList.Add(item);
        }

        public void Clear()
        {
            m_TasksList.Clear();
        }

        public bool Contains(IExportTask item)
        {
            return m_TasksList.Contains(item);
        }

        public void CopyTo(IExportTask[] array, int arrayIndex)
        {
            m_TasksList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return m_TasksList.Count;
            }
        }

        /// <summary>
        /// Always false, so callers may add, remove and replace entries.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(IExportTask item)
        {
            return m_TasksList.Remove(item);
        }

        public IEnumerator<IExportTask> GetEnumerator()
        {
            return m_TasksList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Reads the ExportTask list from disk
        /// </summary>
        /// <returns></returns>
        public static IExportTaskList Read()
        {
            // Same path that Save writes; a missing file gives a new empty list rather than an
            // error, so a first run starts with no tasks.
            string FolderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ZennoLin Player";
            string DataFile = FolderName + @"\Tasks.dat";

            if (!System.IO.File.Exists(DataFile))
            {
                return new CExportTaskList();
            }
            else
            {
                IFormatter formatter = new BinaryFormatter();
                Stream stream = new FileStream(DataFile, FileMode.Open);
                IExportTaskList TaskList = null;
                try
                {
                    // Any failure to open or deserialize reaches the caller, and the finally block
                    // still closes the stream.
                    TaskList = (IExportTaskList)formatter.Deserialize(stream);
                }
                finally
                {
                    stream.Close();
                }
                return TaskList;
            }
        }

        public void Save()
        {
            string FolderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ZennoLin Player";
            // Creating the folder first lets the FileStream below open the file on a first save.
            if (!Directory.Exists(FolderName))
            {
                Directory.CreateDirectory(FolderName);
            }

            string DataFile = FolderName + @"\Tasks.dat";

            IFormatter formatter = new BinaryFormatter();
            // The file is opened without truncating it and cut only once the list has been
            // serialized into memory, so a list that fails to serialize leaves the saved queue as it
            // was; errors reach the caller, as in Read.
            Stream stream = new FileStream(DataFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
            try
            {
                MemoryStream memory = new MemoryStream();
                formatter.Serialize(memory, this);
                stream.SetLength(0);
                memory.WriteTo(stream);
            }
            finally
            {
                stream.Close();
            }
        }


        /// <summary>
        /// Removes the first occurrence of Task and inserts it at NewIndex, counted in the list
        /// after removal, so it must be between 0 and Count-1. With [A, B, C], Reorder(2, A) gives
        /// [B, C] and then [B, C, A]. A task not in the list leaves it unchanged.
        /// </summary>
        public void Reorder(int NewIndex, IExportTask Task)
        {
            if (m_TasksList.Contains(Task))
            {
                m_TasksList.Remove(Task);
                m_TasksList.Insert(NewIndex, Task);
            }
        }

        /// <summary>
        /// Serialized with the list, so a paused queue is still paused after Read.
        /// </summary>
        private bool m_bPaused = false;
        public bool Paused
        {
            get { return m_bPaused; }
            set { m_bPaused = value; }
        }

    }
}
