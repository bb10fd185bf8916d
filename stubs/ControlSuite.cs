// Stand-in for the commercial control suite (namespaces Infragistics.Win.*), which no registry
// serves: thin Windows Forms subclasses with only the members that src/ calls.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum UIElementBorderStyle { Default, None, Solid }

    public class ValueListItem
    {
        public object DataValue { get; set; }

        public string DisplayText { get; set; }
    }

    public class Appearance
    {
        private readonly ButtonBase owner;

        internal Appearance(ButtonBase owner)
        {
            this.owner = owner;
        }

        public Image Image
        {
            get { return owner.Image; }
            set { owner.Image = value; }
        }
    }
}

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
        public UltraButton()
        {
            Appearance = new Appearance(this);
        }

        public Appearance Appearance { get; private set; }

        public bool AcceptsFocus
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>One radio button per item; CheckedIndex is the checked one, -1 for none.</summary>
    public class UltraOptionSet : FlowLayoutPanel, ISupportInitialize
    {
        public UltraOptionSet()
        {
            FlowDirection = FlowDirection.TopDown;
            Items = new ValueListItemsCollection(this);
        }

        public ValueListItemsCollection Items { get; private set; }

        /// <summary>
        /// In this stub, ItemSpacingVertical and TextIndentation are read only when the radio
        /// buttons are rebuilt, which happens when Items changes. Setting them after the items are
        /// added has no visible effect until the next change.
        /// </summary>
        public int ItemSpacingVertical { get; set; }

        public int TextIndentation { get; set; }

        public new UIElementBorderStyle BorderStyle { get; set; }

        public int CheckedIndex
        {
            get
            {
                for (int i = 0; i < Controls.Count; i++)
                {
                    if (((RadioButton)Controls[i]).Checked)
                    {
                        return i;
                    }
                }
                return -1;
            }
            set { ((RadioButton)Controls[value]).Checked = true; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void ShowItems()
        {
            Controls.Clear();
            foreach (ValueListItem item in Items)
            {
                Controls.Add(new RadioButton
                {
                    Text = item.DisplayText ?? (item.DataValue + ""),
                    AutoSize = true,
                    Padding = new Padding(TextIndentation, 0, 0, 0),
                    Margin = new Padding(3, 0, 3, ItemSpacingVertical)
                });
            }
        }
    }

    public class ValueListItemsCollection : Collection<ValueListItem>
    {
        private readonly UltraOptionSet owner;

        internal ValueListItemsCollection(UltraOptionSet owner)
        {
            this.owner = owner;
        }

        public void Add(object value)
        {
            base.Add(new ValueListItem { DataValue = value, DisplayText = value + "" });
        }

        public void AddRange(ValueListItem[] items)
        {
            foreach (ValueListItem item in items)
            {
                base.Add(item);
            }
        }

        protected override void InsertItem(int index, ValueListItem item)
        {
            base.InsertItem(index, item);
            owner.ShowItems();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.ShowItems();
        }
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, ExcelXP }

    public class UltraTabPageControl : TabPage
    {
    }

    /// <summary>Holds controls shared by all tabs; it never shows a tab of its own.</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }

    /// <summary>Shows the visible tabs of Tabs, in that order.</summary>
    public class UltraTabControl : TabControl, ISupportInitialize
    {
        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
        }

        public UltraTabsCollection Tabs { get; private set; }

        /// <summary>
        /// In this stub the page is only stored and never added to TabPages, so controls placed on
        /// it do not appear. In the control suite, those controls show on every tab.
        /// </summary>
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }

        /// <summary>
        /// Only stored in this stub; it has no effect on how the tabs are drawn.
        /// </summary>
        public UltraTabControlStyle Style { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void ShowTabs()
        {
            TabPage selected = SelectedTab;
            TabPages.Clear();
            foreach (UltraTab tab in Tabs)
            {
                if (tab.Visible && tab.TabPage != null)
                {
                    TabPages.Add(tab.TabPage);
                }
            }
            if (selected != null && TabPages.Contains(selected))
            {
                SelectedTab = selected;
            }
        }
    }

    public class UltraTabsCollection : Collection<UltraTab>
    {
        private readonly UltraTabControl owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(UltraTab[] tabs)
        {
            foreach (UltraTab tab in tabs)
            {
                tab.Owner = owner;
                Add(tab);
            }
            owner.ShowTabs();
        }
    }

    public class UltraTab
    {
        private UltraTabPageControl page;
        private string text;
        private bool visible = true;

        internal UltraTabControl Owner { get; set; }

        public UltraTabPageControl TabPage
        {
            get { return page; }
            set { page = value; page.Text = text; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; if (page != null) page.Text = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (Owner != null) Owner.ShowTabs(); }
        }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedTab == page; }
            set { if (value) Owner.SelectedTab = page; }
        }
    }
}
