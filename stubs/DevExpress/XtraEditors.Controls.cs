// Stand-in for the DevExpress UI library (editor buttons and styles), written from the project's calls.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum ButtonPredefines
    {
        Ellipsis,
        Combo,
        Glyph
    }

    public enum TextEditStyles
    {
        Standard,
        HideTextEditor
    }

    public enum StyleIndeterminate
    {
        Inactive
    }

    /// <summary>
    /// A button shown beside an editor's text; a click raises the editor's ButtonClick.
    /// </summary>
    public class EditorButton
    {
        private ButtonPredefines m_Kind;
        private string m_ToolTip;

        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
            : this(kind, null)
        {
        }

        public EditorButton(ButtonPredefines kind, string toolTip)
        {
            m_Kind = kind;
            m_ToolTip = toolTip;
        }

        public ButtonPredefines Kind
        {
            get { return m_Kind; }
        }

        public string ToolTip
        {
            get { return m_ToolTip; }
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        private EditorButton m_Button;

        public ButtonPressedEventArgs(EditorButton button)
        {
            m_Button = button;
        }

        public EditorButton Button
        {
            get { return m_Button; }
        }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
