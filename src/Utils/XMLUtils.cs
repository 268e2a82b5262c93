using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using FenneDor.Data.Ui;

namespace FenneDor.Utils
{
    /// <summary>
    /// Reads and writes grid view styles as one element whose attributes hold the values:
    /// <code>
    /// &lt;welsavo-grid-view-style font-family="Tahoma" font-size="8.25" font-style="Bold"
    ///     fore-color="White" back-color="Black" back-color2="#202020" grid-color="DimGray"
    ///     up-color="Lime" down-color="Red" unch-color="Yellow" selection-color="Navy"/&gt;
    /// </code>
    /// font-size is in points with a '.' decimal point; font-style is a FontStyle value (Regular,
    /// Bold, Italic, Underline, Strikeout, or a list such as "Bold, Italic"); colours are HTML
    /// colours, a name or #RRGGBB. A preset (welsavo-grid-view-style-preset, one per preset inside
    /// any root element of WELSAVOViewStylePresets.xml) has the same attributes plus name="...".
    /// Every attribute is required.
    /// </summary>
    public static class XMLUtils
    {
        public static WELSAVOGridViewStyle GetGridViewStyle(XmlNode node)
        {
            WELSAVOGridViewStyle style = new WELSAVOGridViewStyle();
            ReadStyle(node, style);
            return style;
        }

        public static WELSAVOGridViewStylePreset GetGridViewStylePreset(XmlNode node)
        {
            WELSAVOGridViewStylePreset preset = new WELSAVOGridViewStylePreset(node.Attributes["name"].Value);
            ReadStyle(node, preset);
            return preset;
        }

        /// <summary>
        /// Returns the style as an element named rootTag, in the layout described above.
        /// </summary>
        public static string GetXML(WELSAVOGridViewStyle style, string rootTag)
        {
            XmlElement element = new XmlDocument().CreateElement(rootTag);
            element.SetAttribute("font-family", style.Font.FontFamily.Name);
            element.SetAttribute("font-size", style.Font.SizeInPoints.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("font-style", style.Font.Style.ToString());
            element.SetAttribute("fore-color", ColorTranslator.ToHtml(style.ForeColor));
            element.SetAttribute("back-color", ColorTranslator.ToHtml(style.BackColor));
            element.SetAttribute("back-color2", ColorTranslator.ToHtml(style.BackColor2));
            element.SetAttribute("grid-color", ColorTranslator.ToHtml(style.GridColor));
            element.SetAttribute("up-color", ColorTranslator.ToHtml(style.UpColor));
            element.SetAttribute("down-color", ColorTranslator.ToHtml(style.DownColor));
            element.SetAttribute("unch-color", ColorTranslator.ToHtml(style.UnchColor));
            element.SetAttribute("selection-color", ColorTranslator.ToHtml(style.SelectionColor));
            return element.OuterXml;
        }

        private static void ReadStyle(XmlNode node, WELSAVOViewStyle style)
        {
            style.Font = new Font(node.Attributes["font-family"].Value,
                float.Parse(node.Attributes["font-size"].Value, CultureInfo.InvariantCulture),
                (FontStyle)Enum.Parse(typeof(FontStyle), node.Attributes["font-style"].Value));
            style.ForeColor = ReadColor(node, "fore-color");
            style.BackColor = ReadColor(node, "back-color");
            style.BackColor2 = ReadColor(node, "back-color2");
            style.GridColor = ReadColor(node, "grid-color");
            style.UpColor = ReadColor(node, "up-color");
            style.DownColor = ReadColor(node, "down-color");
            style.UnchColor = ReadColor(node, "unch-color");
            style.SelectionColor = ReadColor(node, "selection-color");
        }

        private static Color ReadColor(XmlNode node, string attribute)
        {
            return ColorTranslator.FromHtml(node.Attributes[attribute].Value);
        }
    }
}
