/*
 * Reads grid view styles from two XML settings files into the shared UI config cache, converting
 * elements through XMLUtils. Both loaders turn off the XML resolver so external references in the
 * files are not fetched.
 */
using System.Xml;
using FenneDor.Globals;
using FenneDor.Utils;

namespace FenneDor.Controller
{
    /// <summary>
    /// Controller class to initialize UI.
    /// </summary>
    class WELSAVOUiInitializer
    {
        public static void LoadDefaultViewStyle()
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // A missing file makes Load throw, and nothing here catches it.
            document.Load(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOGridViewStyle.xml"));
            XmlNodeList nodeList = document.GetElementsByTagName("welsavo-grid-view-style");
            // Only the first matching element is used, and any others are ignored.
            WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle = XMLUtils.GetGridViewStyle(nodeList[0]);
            WELSAVOGlobals.uiConfigCache.DefaultViewStyle = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle;
        }

        public static void LoadGridViewStylePresets()
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOViewStylePresets.xml"));
            XmlNodeList nodeList = document.GetElementsByTagName("welsavo-grid-view-style-preset");

            // Each preset element is converted and added in document order.
            foreach (XmlNode node in nodeList)
            {
                WELSAVOGlobals.uiConfigCache.GridViewStylePresets.Add(
                    XMLUtils.GetGridViewStylePreset(node));
            }
        }
    }
}
