// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit), which no registry here serves.
// It keeps only the types and members that the client's forms call, built on the Windows Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    #region Palettes

    /// <summary>
    /// The colours that a palette gives the forms.
    /// </summary>
    public interface IPalette
    {
        Color BackColor { get; }
        Color ForeColor { get; }
    }

    /// <summary>
    /// A palette of a back and a fore colour.
    /// </summary>
    public class KryptonPalette : IPalette
    {
        public KryptonPalette(Color backColor, Color foreColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        public Color BackColor { get; private set; }
        public Color ForeColor { get; private set; }
    }

    /// <summary>
    /// Holds the one palette of the program; setting it recolours every open KryptonForm.
    /// </summary>
    public class KryptonManager : Component
    {
        private static IPalette _globalPalette;

        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public IPalette GlobalPalette
        {
            get { return _globalPalette; }
            set
            {
                _globalPalette = value;
                foreach (Form form in Application.OpenForms)
                {
                    KryptonForm kryptonForm = form as KryptonForm;
                    if (kryptonForm != null) kryptonForm.ApplyPalette();
                }
            }
        }

        internal static IPalette CurrentPalette
        {
            get { return _globalPalette; }
        }
    }

    #endregion

    #region Forms and content

    /// <summary>
    /// A form that takes the colours of the global palette.
    /// </summary>
    public class KryptonForm : Form
    {
        public KryptonForm()
        {
            ApplyPalette();
        }

        internal void ApplyPalette()
        {
            IPalette palette = KryptonManager.CurrentPalette;
            if (palette != null)
            {
                BackColor = palette.BackColor;
                ForeColor = palette.ForeColor;
            }
        }
    }

    public enum PaletteImageEffect { Inherit, Normal, Disabled }

    public enum PaletteRelativeAlign { Inherit, Near, Center, Far }

    /// <summary>
    /// Text and image of a label, check box or button: Text is the control's Text, Image shows on it.
    /// </summary>
    public class ContentValues
    {
        private readonly Control _owner;

        public ContentValues(Control owner)
        {
            _owner = owner;
            ImageStates = new ImageStates();
        }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }

        public string ExtraText { get; set; }

        public Image Image
        {
            get { return _owner is ButtonBase ? ((ButtonBase)_owner).Image : ((Label)_owner).Image; }
            set
            {
                if (_owner is ButtonBase) ((ButtonBase)_owner).Image = value;
                else ((Label)_owner).Image = value;
            }
        }

        public ImageStates ImageStates { get; private set; }
    }

    public class ImageStates
    {
        public Image ImageCheckedNormal { get; set; }
        public Image ImageCheckedPressed { get; set; }
        public Image ImageCheckedTracking { get; set; }
    }

    public class PaletteContentPart
    {
        public PaletteImageEffect Effect { get; set; }
        public PaletteRelativeAlign ImageV { get; set; }
        public PaletteRelativeAlign TextV { get; set; }
    }

    public class PaletteContent
    {
        public PaletteContentPart Image { get; } = new PaletteContentPart();
        public PaletteContentPart LongText { get; } = new PaletteContentPart();
    }

    public class PaletteState
    {
        public PaletteContent Content { get; } = new PaletteContent();
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            Values = new ContentValues(this);
            AutoSize = true;
        }

        public ContentValues Values { get; private set; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            Values = new ContentValues(this);
            AutoSize = true;
        }

        public ContentValues Values { get; private set; }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this);
        }

        public ContentValues Values { get; private set; }
        public PaletteState StateCommon { get; } = new PaletteState();
    }

    #endregion

    #region Boxes and their button specs

    /// <summary>
    /// A small button shown at the right end of the box it belongs to.
    /// </summary>
    public class ButtonSpecAny : Component
    {
        private static readonly ToolTip _toolTips = new ToolTip();
        private readonly Button _button = new Button();
        private string _toolTipBody;

        public ButtonSpecAny()
        {
            _button.TabStop = false;
            _button.Click += delegate(object sender, EventArgs e) { if (Click != null) Click(this, e); };
        }

        public event EventHandler Click;

        public string Text
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        public string ExtraText { get; set; }
        public bool AllowInheritToolTipTitle { get; set; }

        public string UniqueName
        {
            get { return _button.Name; }
            set { _button.Name = value; }
        }

        public Image Image
        {
            get { return _button.Image; }
            set { _button.Image = value; }
        }

        public string ToolTipBody
        {
            get { return _toolTipBody; }
            set
            {
                _toolTipBody = value;
                _toolTips.SetToolTip(_button, value);
            }
        }

        /// <summary>
        /// Keeps the buttons of the box's specs in place as the box moves, resizes or changes parent.
        /// </summary>
        internal static void Attach(Control box, List<ButtonSpecAny> specs, int reserved)
        {
            EventHandler place = delegate { Place(box, specs, reserved); };
            box.LocationChanged += place;
            box.SizeChanged += place;
            box.ParentChanged += place;
        }

        /// <summary>
        /// Puts the buttons of the specs, box-high and square, over the right end of the box, left of
        /// the reserved width.
        /// </summary>
        private static void Place(Control box, List<ButtonSpecAny> specs, int reserved)
        {
            int size = box.Height;
            int x = box.Right - reserved - specs.Count * size;
            foreach (ButtonSpecAny spec in specs)
            {
                if (box.Parent != null && spec._button.Parent != box.Parent) box.Parent.Controls.Add(spec._button);
                spec._button.SetBounds(x, box.Top, size, size);
                spec._button.BringToFront();
                x += size;
            }
        }
    }

    public class KryptonTextBox : TextBox
    {
        public KryptonTextBox()
        {
            ButtonSpecs = new List<ButtonSpecAny>();
            ButtonSpecAny.Attach(this, ButtonSpecs, 0);
        }

        public bool AlwaysActive { get; set; }
        public bool AllowButtonSpecToolTips { get; set; }
        public List<ButtonSpecAny> ButtonSpecs { get; private set; }

        /// <summary>
        /// Drops the box's own edit menu, so that a right click shows the ContextMenuStrip.
        /// </summary>
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            ContextMenu = null;
        }
    }

    public class KryptonComboBox : ComboBox
    {
        public KryptonComboBox()
        {
            ButtonSpecs = new List<ButtonSpecAny>();
            ButtonSpecAny.Attach(this, ButtonSpecs, SystemInformation.VerticalScrollBarWidth);
        }

        public bool AlwaysActive { get; set; }
        public bool AllowButtonSpecToolTips { get; set; }
        public List<ButtonSpecAny> ButtonSpecs { get; private set; }
    }

    public class KryptonMaskedTextBox : MaskedTextBox
    {
        public bool AlwaysActive { get; set; }
    }

    #endregion
}
