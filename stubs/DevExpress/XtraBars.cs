// Stand-in for the DevExpress UI library (bars and menus), written from the project's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Imitates DevExpress bars by turning each bar into a Windows Forms MenuStrip at
    /// BarManager.EndInit, with toggling check items, sub menus rebuilt as they open and string
    /// lists, whereas DevExpress draws its bars in its own bar controls hosted by BarDockControls.
    /// </summary>
    public enum BarDockStyle
    {
        Top = (int)DockStyle.Top,
        Bottom = (int)DockStyle.Bottom,
        Left = (int)DockStyle.Left,
        Right = (int)DockStyle.Right
    }

    /// <summary>
    /// At EndInit shows each of its bars as a menu strip docked in Form, on the bar's side, in
    /// Form's font; a MultiLine bar wraps its items.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private List<Bar> m_Bars = new List<Bar>();
        private List<BarDockControl> m_DockControls = new List<BarDockControl>();
        private List<BarItem> m_Items = new List<BarItem>();
        private List<RepositoryItem> m_RepositoryItems = new List<RepositoryItem>();

        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars
        {
            get { return m_Bars; }
        }

        public List<BarDockControl> DockControls
        {
            get { return m_DockControls; }
        }

        public List<BarItem> Items
        {
            get { return m_Items; }
        }

        public List<RepositoryItem> RepositoryItems
        {
            get { return m_RepositoryItems; }
        }

        public Control Form { get; set; }

        public Bar MainMenu { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Only MultiLine, DockStyle, Text and the links shape the strip here. DockCol, DockRow,
        /// BarItemHorzIndent, MainMenu, MaxItemId, AllowQuickCustomization and DrawDragBorder are
        /// stored but ignored, while DevExpress uses them to place and draw its bars.
        /// </summary>
        public void EndInit()
        {
            foreach (Bar bar in m_Bars)
            {
                MenuStrip strip = new MenuStrip();
                strip.Text = bar.Text;
                strip.Font = Form.Font;
                strip.Padding = Padding.Empty;
                if (bar.OptionsBar.MultiLine)
                    strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                strip.Dock = (DockStyle)bar.DockStyle;
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                    link.AddTo(strip.Items);
                Form.Controls.Add(strip);
            }
        }
    }

    public class Bar
    {
        private List<LinkPersistInfo> m_LinksPersistInfo = new List<LinkPersistInfo>();
        private BarOptions m_OptionsBar = new BarOptions();

        public List<LinkPersistInfo> LinksPersistInfo
        {
            get { return m_LinksPersistInfo; }
        }

        public BarOptions OptionsBar
        {
            get { return m_OptionsBar; }
        }

        public BarDockStyle DockStyle { get; set; }

        public string Text { get; set; }

        public string BarName { get; set; }

        public int BarItemHorzIndent { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool MultiLine { get; set; }
    }

    /// <summary>
    /// Where the designer puts a form's bars; the menu strips dock in the form itself, so it stays
    /// empty.
    /// </summary>
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            Size = Size.Empty;
        }
    }

    /// <summary>
    /// An item of a bar, put in a menu by its links.
    /// </summary>
    public class LinkPersistInfo
    {
        private BarItem m_Item;
        private bool m_BeginGroup;

        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            m_Item = item;
            m_BeginGroup = beginGroup;
        }

        internal void AddTo(ToolStripItemCollection items)
        {
            if (m_BeginGroup && items.Count > 0)
                items.Add(new ToolStripSeparator());
            m_Item.AddTo(items);
        }
    }

    public class BarItem
    {
        public event ItemClickEventHandler ItemClick;

        public string Caption { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        internal virtual void AddTo(ToolStripItemCollection items)
        {
            items.Add(CreateMenuItem());
        }

        internal virtual ToolStripMenuItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
            menuItem.Click += delegate { OnItemClick(new BarItemLink(Caption)); };
            return menuItem;
        }

        protected virtual void OnItemClick(BarItemLink link)
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this, link));
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarCheckItem : BarItem
    {
        /// <summary>
        /// Setting Checked only changes this value, and a menu item that is already built keeps its
        /// own check mark. DevExpress instead updates the item's shown links when Checked changes.
        /// </summary>
        public bool Checked { get; set; }

        internal override ToolStripMenuItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = base.CreateMenuItem();
            menuItem.Checked = Checked;
            menuItem.CheckOnClick = true;
            return menuItem;
        }

        protected override void OnItemClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnItemClick(link);
        }
    }

    /// <summary>
    /// A sub menu; its links are laid out anew each time it opens, so that list items show their
    /// current strings.
    /// </summary>
    public class BarSubItem : BarItem
    {
        private List<LinkPersistInfo> m_LinksPersistInfo = new List<LinkPersistInfo>();

        public List<LinkPersistInfo> LinksPersistInfo
        {
            get { return m_LinksPersistInfo; }
        }

        internal override ToolStripMenuItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
            // A placeholder makes it a sub menu until it first opens.
            menuItem.DropDownItems.Add(new ToolStripSeparator());
            menuItem.DropDownOpening += delegate
            {
                menuItem.DropDownItems.Clear();
                foreach (LinkPersistInfo link in m_LinksPersistInfo)
                    link.AddTo(menuItem.DropDownItems);
            };
            return menuItem;
        }
    }

    /// <summary>
    /// Lists its Strings as menu items, asking for them through GetItemData first. A click raises
    /// ItemClick with the chosen string as the link's caption.
    /// </summary>
    public class BarListItem : BarItem
    {
        private List<string> m_Strings = new List<string>();

        public event EventHandler GetItemData;

        public List<string> Strings
        {
            get { return m_Strings; }
        }

        internal override void AddTo(ToolStripItemCollection items)
        {
            if (GetItemData != null)
                GetItemData(this, EventArgs.Empty);
            foreach (string text in m_Strings)
            {
                string caption = text;
                items.Add(caption).Click += delegate { OnItemClick(new BarItemLink(caption)); };
            }
        }
    }

    public class BarItemLink
    {
        private string m_Caption;

        public BarItemLink(string caption)
        {
            m_Caption = caption;
        }

        public string Caption
        {
            get { return m_Caption; }
        }
    }

    public class ItemClickEventArgs : EventArgs
    {
        private BarItem m_Item;
        private BarItemLink m_Link;

        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            m_Item = item;
            m_Link = link;
        }

        public BarItem Item
        {
            get { return m_Item; }
        }

        public BarItemLink Link
        {
            get { return m_Link; }
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
