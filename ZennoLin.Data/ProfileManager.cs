using System.Runtime.Serialization.Formatters.Binary;

namespace ZennoLin.Data
{
    /// <summary>
    /// Holds one shared ProfileContainer for the process.
    /// </summary>
    public class ProfileManager
    {
        private static ProfileContainer m_ProfileContainer;
        /// <summary>
        /// Gets the profile container, creating it on first use.
        /// </summary>
        public static ProfileContainer Profile
        {
            get
            {
                // Not locked, so two threads reaching here at once could each create a container.
                if (m_ProfileContainer == null)
                {
                    m_ProfileContainer = new ProfileContainer();
                }
                return m_ProfileContainer;
            }
        }
    }
}
