// Stand-in for the DevExpress WinForms editors the project uses, built on System.Windows.Forms: only the members called.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Ellipsis,
        Combo
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public class EditorButton
    {
        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            this.Kind = kind;
        }

        public ButtonPredefines Kind { get; private set; }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            this.Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor, reached through its Properties.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();

        public AppearanceObject Appearance
        {
            get { return this.appearance; }
        }

        public bool ReadOnly { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private readonly List<EditorButton> buttons = new List<EditorButton>();

        public List<EditorButton> Buttons
        {
            get { return this.buttons; }
        }

        /// <summary>
        /// Stored but never read: DisableTextEditor leaves the text box editable here, while in
        /// DevExpress it blocks typing so the value changes only through the buttons.
        /// </summary>
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly List<object> items = new List<object>();

        public List<object> Items
        {
            get { return this.items; }
        }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A plain UserControl; unlike the DevExpress XtraUserControl, it applies no look-and-feel
    /// skin.
    /// </summary>
    public class XtraUserControl : UserControl
    {
    }

    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows the standard Windows message box, not the skinned dialog that DevExpress draws.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    /// <summary>A label whose Appearance font and color, where set, take the place of its own.</summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject appearance = new AppearanceObject();

        public LabelControl()
        {
            this.AutoSize = true;
        }

        public AppearanceObject Appearance
        {
            get { return this.appearance; }
        }

        public override Font Font
        {
            get { return this.appearance.Font ?? base.Font; }
            set { base.Font = value; }
        }

        public override Color ForeColor
        {
            get { return this.appearance.ForeColor.IsEmpty ? base.ForeColor : this.appearance.ForeColor; }
            set { base.ForeColor = value; }
        }
    }

    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl()
        {
            this.Appearance.ForeColor = Color.Blue;
            this.Font = new Font(this.Font, FontStyle.Underline);
        }
    }

    /// <summary>A text box with the buttons of Properties.Buttons; the buttons work while ReadOnly, not while disabled.</summary>
    public class ButtonEdit : UserControl
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
        private readonly RepositoryItemButtonEdit properties = new RepositoryItemButtonEdit();

        public ButtonEdit()
        {
            this.Controls.Add(this.textBox);
        }

        public event ButtonPressedEventHandler ButtonClick;

        public RepositoryItemButtonEdit Properties
        {
            get { return this.properties; }
        }

        public override string Text
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }

        public bool ReadOnly
        {
            get { return this.properties.ReadOnly; }
            set { this.properties.ReadOnly = this.textBox.ReadOnly = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.textBox.ReadOnly = this.properties.ReadOnly;
            // Buttons are built once, when the control is created, so buttons added to
            // Properties.Buttons later never appear; DevExpress shows such changes at once.
            foreach (var editorButton in this.properties.Buttons)
            {
                var pressed = new ButtonPressedEventArgs(editorButton);
                // Every button reads "..." whatever its Kind, whereas DevExpress draws a glyph for
                // each Kind, such as a drop-down arrow for Combo.
                var button = new Button { Text = "...", Dock = DockStyle.Right, Width = 24, Padding = Padding.Empty, Font = new Font(FontFamily.GenericSansSerif, 6f) };
                button.Click += (sender, e) =>
                {
                    if (this.ButtonClick != null)
                    {
                        this.ButtonClick(this, pressed);
                    }
                };
                this.Controls.Add(button);
            }
        }
    }

    /// <summary>
    /// A drop-down list over Properties.Items. The selected item is kept apart from the items, so it survives
    /// Items being cleared and refilled; SelectedIndex is its place in Items, -1 when it is not there.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox properties = new RepositoryItemComboBox();
        private object selectedItem;

        public ComboBoxEdit()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public new event EventHandler SelectedIndexChanged;

        public RepositoryItemComboBox Properties
        {
            get { return this.properties; }
        }

        public new object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                var changed = !Equals(this.selectedItem, value);
                this.selectedItem = value;
                this.ShowItems();
                if (changed && this.SelectedIndexChanged != null)
                {
                    this.SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        public new int SelectedIndex
        {
            get { return this.properties.Items.IndexOf(this.selectedItem); }
            set { this.SelectedItem = value >= 0 && value < this.properties.Items.Count ? this.properties.Items[value] : null; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.Font = this.properties.Appearance.Font ?? this.Font;
            this.ShowItems();
        }

        protected override void OnDropDown(EventArgs e)
        {
            this.ShowItems();
            base.OnDropDown(e);
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            this.SelectedItem = base.SelectedItem;
        }

        private void ShowItems()
        {
            this.Items.Clear();
            this.Items.AddRange(this.properties.Items.ToArray());
            base.SelectedIndex = this.SelectedIndex;
        }
    }
}
