/*
 * Keeps one shared task list, loaded from disk on first use, and writes it back on a background
 * thread so that Save returns without waiting for the write.
 */
using System;
using System.Threading;

namespace ZennoLin.Data
{
    public class ExportListManager
    {
        private static IExportTaskList m_TaskList;
        /// <summary>
        /// Gets the list containing all export tasks.
        /// </summary>
        public static IExportTaskList TaskList
        {
            get
            {
                if (m_TaskList == null)
                {
                    m_TaskList = CExportTaskList.Read();
                }
                return m_TaskList;
            }
        }

        private static bool m_Saving;
        /// <summary>
        /// Starts saving the list to disk on a seperate thread.
        /// </summary>
        public static void Save()
        {
            // A new Save waits in 100 ms steps while the flag from an earlier save is set, then
            // starts its own thread.
            if (m_Saving)
            {
                do
                {
                    System.Threading.Thread.Sleep(100);
                } while (m_Saving);
            }

            m_Saving = true;
            Thread t = new Thread(SaveTaskList);
            t.Start();
        }

        private static void SaveTaskList()
        {
            try
            {
                m_TaskList.Save();
            }
            catch (Exception)
            {
                //Do nothing
            }
            finally
            {
                // Cleared in finally so a failed save, whose error is dropped, does not leave
                // later Save calls waiting forever.
                m_Saving = false;
            }

        }
    }
}
