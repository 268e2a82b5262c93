using System;
using System.Collections.Generic;

namespace FenneDor.Config.MarketFeatureDefinitions
{
    /// <summary>
    /// One node in a market's feature tree; it can nest to any depth through ChildFeatures.
    /// </summary>
    public class FeatureInfo
    {
        private List<FeatureInfo> childFeatures;
        private string uri = "";
        private string displayText = "";
        bool expanded = false;

        /// <summary>
        /// Constructor
        /// </summary>      
        public FeatureInfo(string uri, string displayText, bool expanded)
        {
            this.uri = uri;
            this.displayText = displayText;
            this.expanded = expanded;
            // The list is always created, so an empty tree level is an empty list rather than
            // null.
            childFeatures = new List<FeatureInfo>();
        }
              
        /// <summary>
        /// Feature address
        /// </summary>
        public string Uri
        {
            get { return uri; }
        }
        
        /// <summary>
        /// Feature name
        /// </summary>
        public string DisplayText
        {
            get { return displayText; }
        }

        /// <summary>
        /// Whether to display feature in expanded mode
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
        }
        
        /// <summary>
        /// Child features
        /// </summary>
        public List<FeatureInfo> ChildFeatures
        {
            get { return childFeatures; }
        }

    }

    /// <summary>
    /// Root of one market's tree; the feature lists below it are filled in after construction.
    /// </summary>
    public class MarketInfo
    {
        private int id;
        private string name;
        private string displayText;
        private string icon;
        private List<FeatureInfo> features;
        bool expanded = false;

        /// <summary>
        /// Constructor
        /// </summary>      
        public MarketInfo(int id, string name, string displayText, string icon, bool expanded)
        {
            this.id = id;
            this.name = name;
            this.displayText = displayText;
            this.icon = icon;
            this.expanded = expanded;
            // Starts empty; features are appended through the Features property.
            features = new List<FeatureInfo>();
        }
      
        /// <summary>
        /// Market ID
        /// </summary>
        public int Id
        {
            get { return id; }
        }

        /// <summary>
        /// Market name
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        
        /// <summary>
        /// Market display text
        /// </summary>
        public string DisplayText
        {
            get { return displayText; }
        }
        
        /// <summary>
        /// Market icon
        /// </summary>
        public string Icon
        {
            get { return icon; }
        }

        /// <summary>
        /// Whether to display market in expanded node mode
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
        }
                
        /// <summary>
        /// Child features
        /// </summary>
        public List<FeatureInfo> Features
        {
            get { return features; }
        }

    }
}
