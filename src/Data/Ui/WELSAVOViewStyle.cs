/*
 * Defines a display style of font and colours for grid views, a grid subtype that adds nothing,
 * and a named preset of that subtype. Only the font is checked: its setter rejects null, and the
 * base constructor assigns a default font through that setter, so a style never holds a null font.
 * The colours start as Color.Empty until assigned.
 */
using System;
using System.Drawing;

/**************************************************************************
 * Represents a style object used for styling the display of a grid view. *
 * (a class instance contains values only, not references)                *
 * ************************************************************************/
namespace FenneDor.Data.Ui
{
    public class WELSAVOViewStyle
    {
        private Font font;
        private Color foreColor;
        private Color backColor;
        private Color backColor2;
        private Color gridColor;
        private Color upColor, downColor, unchColor;
        private Color selectionColor;

        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // Null throws ArgumentException and leaves the previous font in place.
                if (value == null)
                {
                    throw new ArgumentException("Font property should not be set to null");
                }
                font = value;
            }
        }

        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                foreColor = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        public Color BackColor2
        {
            get
            {
                return backColor2;
            }
            set
            {
                backColor2 = value;
            }
        }

        public Color GridColor
        {
            get
            {
                return gridColor;
            }
            set
            {
                gridColor = value;
            }
        }

        public Color UpColor
        {
            get
            {
                return upColor;
            }
            set
            {
                upColor = value;
            }
        }

        public Color DownColor
        {
            get
            {
                return downColor;
            }
            set
            {
                downColor = value;
            }
        }

        public Color UnchColor
        {
            get
            {
                return unchColor;
            }
            set
            {
                unchColor = value;
            }
        }

        public Color SelectionColor
        {
            get
            {
                return selectionColor;
            }
            set
            {
                selectionColor = value;
            }
        }

        /// <summary>
        /// Goes through the Font setter rather than the field, so the non-null rule also covers the
        /// default; size 10, regular style.
        /// </summary>
        public WELSAVOViewStyle()
        {
            this.Font = new Font("", 10, FontStyle.Regular);
        }
    }

    /// <summary>
    /// Adds no members, so it behaves exactly like WELSAVOViewStyle.
    /// </summary>
    public class WELSAVOGridViewStyle : WELSAVOViewStyle
    {
    }

    /// <summary>
    /// A grid style with a display name; the base constructor still runs first, so each preset
    /// starts with the default font.
    /// </summary>
    public class WELSAVOGridViewStylePreset : WELSAVOGridViewStyle
    {
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public WELSAVOGridViewStylePreset()
        {
            // Parameterless construction gives the fixed name "Unnamed Style".
            this.name = "Unnamed Style";
        }

        /// <summary>
        /// The name is stored as given, with no null or blank check.
        /// </summary>
        public WELSAVOGridViewStylePreset(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Returning the name lets WinForms list and combo boxes display presets by name; with a
        /// null name this returns null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }


    }
}
