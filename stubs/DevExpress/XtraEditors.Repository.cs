// Stand-in for the DevExpress UI library (editor properties), written from the project's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// An editor's settings. The designer sets them between BeginInit and EndInit; EndInit hands
    /// them to the editor that owns them.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal event EventHandler PropertiesChanged;

        public bool AutoHeight { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (PropertiesChanged != null)
                PropertiesChanged(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private List<EditorButton> m_Buttons = new List<EditorButton>();
        private MaskProperties m_Mask = new MaskProperties();

        public List<EditorButton> Buttons
        {
            get { return m_Buttons; }
        }

        public MaskProperties Mask
        {
            get { return m_Mask; }
        }

        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        private List<object> m_Items = new List<object>();

        public List<object> Items
        {
            get { return m_Items; }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemTextEdit
    {
        private RepositoryItemTextEdit m_VistaTimeProperties = new RepositoryItemTextEdit();

        public RepositoryItemTextEdit VistaTimeProperties
        {
            get { return m_VistaTimeProperties; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public bool AllowGrayed { get; set; }

        public string Caption { get; set; }

        public StyleIndeterminate NullStyle { get; set; }
    }

    public class MaskProperties
    {
        /// <summary>
        /// The format the editor shows its value in, for example HH:mm:ss.
        /// </summary>
        public string EditMask { get; set; }

        public bool UseMaskAsDisplayFormat { get; set; }
    }
}
