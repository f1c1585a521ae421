// Stand-in for the DevExpress utility types the project uses (appearance, serializing and design-time attributes,
// look and feel), built on System.Windows.Forms: only the members called.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    /// <summary>Colors and font of one element; an empty color or a null font leaves the control's own.</summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();

        /// <summary>
        /// Setting Font or a color here leaves the matching Options flag false in this stub, unlike
        /// DevExpress, whose appearance object turns that flag on when the property is set.
        /// </summary>
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }

        public AppearanceOptions Options
        {
            get { return this.options; }
        }
    }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility
    {
        Visible,
        Content
    }

    [Flags]
    public enum XtraSerializationFlags
    {
        None = 0,
        DefaultValue = 1
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute()
        {
        }

        /// <summary>
        /// Both constructors discard their arguments in this stub, unlike DevExpress, whose
        /// attribute keeps the visibility, flags or collection settings for its serializer to read.
        /// </summary>
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags)
        {
        }

        public XtraSerializablePropertyAttribute(bool collection, bool useCreateItem, bool useFindItem)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyIdAttribute : Attribute
    {
        public XtraSerializablePropertyIdAttribute(int id)
        {
        }
    }
}

namespace DevExpress.Utils.Design
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InheritableCollectionAttribute : Attribute
    {
    }

    public class ImageCollectionImagesConverter : TypeConverter
    {
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        Skin
    }

    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

// Namespaces that the project's files name only in using directives.
namespace DevExpress.Data.Filtering
{
    internal class NamespaceMarker
    {
    }
}

namespace DevExpress.Utils.Menu
{
    internal class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    internal class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    internal class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    internal class NamespaceMarker
    {
    }
}
