// Stand-in for the DevExpress UI library (forms, buttons and editors), written from the project's calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
    }

    public class LabelControl : Label
    {
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Shows the standard Windows Forms message box, whereas DevExpress's XtraMessageBox shows its
    /// own skinned dialog. Text, caption, buttons, icon and the returned result pass through
    /// unchanged.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    public class SimpleButton : Button
    {
        private static ToolTip s_ToolTip;
        private ImageCollection m_ImageList;
        private int m_ImageIndex = -1;
        private BorderStyles m_ButtonStyle;
        private HorzAlignment m_ImageAlignment;
        private string m_ToolTip;
        private AppearanceObject m_Appearance = new AppearanceObject();

        public SimpleButton()
        {
            m_Appearance.Changed += new EventHandler(Appearance_Changed);
        }

        public bool AllowFocus
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }

        public BorderStyles ButtonStyle
        {
            get { return m_ButtonStyle; }
            set
            {
                m_ButtonStyle = value;
                FlatStyle = value == BorderStyles.NoBorder ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = value == BorderStyles.NoBorder ? 0 : 1;
            }
        }

        public new ImageCollection ImageList
        {
            get { return m_ImageList; }
            set
            {
                m_ImageList = value;
                UpdateImage();
            }
        }

        public new int ImageIndex
        {
            get { return m_ImageIndex; }
            set
            {
                m_ImageIndex = value;
                UpdateImage();
            }
        }

        public HorzAlignment ImageAlignment
        {
            get { return m_ImageAlignment; }
            set
            {
                m_ImageAlignment = value;
                ImageAlign = value == HorzAlignment.Near ? ContentAlignment.MiddleLeft
                    : value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            }
        }

        public string ToolTip
        {
            get { return m_ToolTip; }
            set
            {
                m_ToolTip = value;
                if (s_ToolTip == null)
                    s_ToolTip = new ToolTip { ShowAlways = true };
                s_ToolTip.SetToolTip(this, value);
            }
        }

        public AppearanceObject Appearance
        {
            get { return m_Appearance; }
        }

        private void UpdateImage()
        {
            if (m_ImageList != null && m_ImageIndex >= 0 && m_ImageIndex < m_ImageList.Images.Count)
                Image = m_ImageList.Images[m_ImageIndex];
            else
                Image = null;
        }

        private void Appearance_Changed(object sender, EventArgs e)
        {
            BackColor = m_Appearance.BackColor;
            FlatAppearance.BorderColor = m_Appearance.BorderColor;
        }
    }

    /// <summary>
    /// A text box whose value is EditValue; the text shows it and typing changes it. The buttons of
    /// Properties.Buttons stand at its right and raise ButtonClick.
    /// </summary>
    public class TextEdit : TextBox
    {
        private RepositoryItemTextEdit m_Properties;
        private object m_EditValue;
        private bool m_Formatting;
        private ToolTip m_ButtonToolTip;

        public event EventHandler EditValueChanged;
        public event ButtonPressedEventHandler ButtonClick;

        public TextEdit()
        {
            m_Properties = CreateProperties();
            // In this stub, PropertiesChanged is raised only by RepositoryItem.EndInit, so Buttons
            // and TextEditStyle set later do not show until EndInit runs again. DevExpress editors
            // apply such property changes as they are made.
            m_Properties.PropertiesChanged += new EventHandler(Properties_PropertiesChanged);
        }

        public RepositoryItemTextEdit Properties
        {
            get { return m_Properties; }
        }

        public object EditValue
        {
            get { return m_EditValue; }
            set
            {
                value = ConvertEditValue(value);
                bool changed = !Equals(m_EditValue, value);
                m_EditValue = value;
                ShowEditValue();
                if (changed)
                    OnEditValueChanged(EventArgs.Empty);
            }
        }

        protected virtual RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemTextEdit();
        }

        protected virtual object ConvertEditValue(object value)
        {
            return value;
        }

        protected virtual string FormatEditValue(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Reads a value from the text; false while the text is no valid value.
        /// </summary>
        protected virtual bool TryParseText(string text, out object value)
        {
            value = text;
            return true;
        }

        protected virtual void ShowPopup()
        {
        }

        protected virtual void OnEditValueChanged(EventArgs e)
        {
            if (EditValueChanged != null)
                EditValueChanged(this, e);
        }

        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Combo)
                ShowPopup();
            if (ButtonClick != null)
                ButtonClick(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            object value;
            if (!m_Formatting && TryParseText(Text, out value) && !Equals(value, m_EditValue))
            {
                m_EditValue = value;
                OnEditValueChanged(EventArgs.Empty);
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Text that is no valid value goes back to the value's text.
            object value;
            if (!TryParseText(Text, out value))
                ShowEditValue();
        }

        private void ShowEditValue()
        {
            m_Formatting = true;
            Text = FormatEditValue(m_EditValue);
            m_Formatting = false;
        }

        private void Properties_PropertiesChanged(object sender, EventArgs e)
        {
            ReadOnly = m_Properties.TextEditStyle == TextEditStyles.HideTextEditor;
            Controls.Clear();
            foreach (EditorButton button in m_Properties.Buttons)
            {
                // A label: a button this small shows no text under Mono, and a label leaves the
                // focus in the text.
                EditorButton editorButton = button;
                Label control = new Label();
                control.Text = button.Kind == ButtonPredefines.Combo ? "v" : button.Kind == ButtonPredefines.Glyph ? "<" : "...";
                control.TextAlign = ContentAlignment.MiddleCenter;
                control.BorderStyle = BorderStyle.FixedSingle;
                control.BackColor = SystemColors.Control;
                control.Width = 18;
                control.Dock = DockStyle.Right;
                control.Cursor = Cursors.Default;
                control.Click += delegate { OnButtonClick(new ButtonPressedEventArgs(editorButton)); };
                if (button.ToolTip != null)
                {
                    if (m_ButtonToolTip == null)
                        m_ButtonToolTip = new ToolTip { ShowAlways = true };
                    m_ButtonToolTip.SetToolTip(control, button.ToolTip);
                }
                Controls.Add(control);
            }
        }
    }

    /// <summary>
    /// Holds a time of day (DateTime) and shows it as Properties.Mask.EditMask, HH:mm:ss by default.
    /// A TimeSpan given as EditValue is taken as a time of day.
    /// </summary>
    public class TimeEdit : TextEdit
    {
        public DateTime Time
        {
            get { return EditValue == null ? DateTime.MinValue : (DateTime)EditValue; }
            set { EditValue = value; }
        }

        private string Format
        {
            get { return string.IsNullOrEmpty(Properties.Mask.EditMask) ? "HH:mm:ss" : Properties.Mask.EditMask; }
        }

        /// <summary>
        /// As the time mask does, takes digits and ':' only.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != ':' && !char.IsControl(e.KeyChar);
            base.OnKeyPress(e);
        }

        protected override object ConvertEditValue(object value)
        {
            if (value is TimeSpan)
                return DateTime.Today + (TimeSpan)value;
            return value;
        }

        protected override string FormatEditValue(object value)
        {
            return value == null ? string.Empty : ((DateTime)value).ToString(Format, CultureInfo.InvariantCulture);
        }

        protected override bool TryParseText(string text, out object value)
        {
            DateTime time;
            bool valid = DateTime.TryParseExact(text, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
            value = valid ? (object)(Time.Date + time.TimeOfDay) : null;
            return valid;
        }
    }

    /// <summary>
    /// Holds a date (DateTime) or null; its combo button drops down a calendar.
    /// </summary>
    public class DateEdit : TextEdit
    {
        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        protected override RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemDateEdit();
        }

        protected override string FormatEditValue(object value)
        {
            // This stub always uses the short date pattern and ignores Properties.Mask.EditMask,
            // which a DevExpress DateEdit uses to format its date.
            return value == null ? string.Empty : ((DateTime)value).ToShortDateString();
        }

        protected override bool TryParseText(string text, out object value)
        {
            DateTime date;
            value = null;
            if (text.Length == 0)
                return true;
            if (!DateTime.TryParse(text, out date))
                return false;
            value = date.Date;
            return true;
        }

        protected override void ShowPopup()
        {
            MonthCalendar calendar = new MonthCalendar();
            calendar.MaxSelectionCount = 1;
            if (EditValue != null)
                calendar.SetDate((DateTime)EditValue);
            ToolStripDropDown popup = new ToolStripDropDown();
            popup.Items.Add(new ToolStripControlHost(calendar));
            calendar.DateSelected += delegate(object sender, DateRangeEventArgs e)
            {
                EditValue = e.Start.Date;
                popup.Close();
            };
            popup.Show(this, 0, Height);
        }
    }

    /// <summary>
    /// Picks its EditValue from Properties.Items, listed by the combo button.
    /// </summary>
    public class ComboBoxEdit : TextEdit
    {
        private ContextMenuStrip m_Popup;

        public event EventHandler SelectedIndexChanged;

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value < 0 ? null : Properties.Items[value]; }
        }

        protected override RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemComboBox();
        }

        /// <summary>
        /// This stub raises SelectedIndexChanged on every EditValue change, including typed text
        /// that is not in Items. DevExpress raises it only when the selected index actually
        /// changes.
        /// </summary>
        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        protected override void ShowPopup()
        {
            if (m_Popup == null)
                m_Popup = new ContextMenuStrip();
            m_Popup.Items.Clear();
            foreach (object item in Properties.Items)
            {
                object choice = item;
                m_Popup.Items.Add(item.ToString()).Click += delegate { EditValue = choice; };
            }
            m_Popup.Show(this, 0, Height);
        }
    }

    /// <summary>
    /// A check box whose EditValue is null when indeterminate, else Checked.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        private RepositoryItemCheckEdit m_Properties = new RepositoryItemCheckEdit();

        public CheckEdit()
        {
            AutoCheck = false;
            m_Properties.PropertiesChanged += new EventHandler(Properties_PropertiesChanged);
        }

        /// <summary>
        /// A click goes Unchecked, Checked, then Indeterminate when grayed is allowed (Mono's own
        /// check box goes through Indeterminate first).
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            CheckState = CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState == CheckState.Checked && ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
            base.OnClick(e);
        }

        public RepositoryItemCheckEdit Properties
        {
            get { return m_Properties; }
        }

        public object EditValue
        {
            get { return CheckState == CheckState.Indeterminate ? null : (object)Checked; }
            set { CheckState = value == null ? CheckState.Indeterminate : (bool)value ? CheckState.Checked : CheckState.Unchecked; }
        }

        private void Properties_PropertiesChanged(object sender, EventArgs e)
        {
            ThreeState = m_Properties.AllowGrayed;
            Text = m_Properties.Caption;
        }
    }
}
