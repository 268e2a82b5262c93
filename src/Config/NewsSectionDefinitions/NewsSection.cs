/*
 * Describes a news section that may hold child sections, forming a tree. Its source ID and
 * category IDs are worked out from its address when it is built, and two sections are equal when
 * both their exact types and their addresses match.
 */
using System;
using System.Collections.Generic;
using FenneDor.Utils;

namespace FenneDor.Config.NewsSectionDefinitions
{
    public class NewsSection
    {
        private List<NewsSection> childCategories;
        private string uri = "";
        private string displayText = "";
        private int sourceID = 0;
        private int[] categoryIDs = new int[1];

        /// <summary>
        /// Constructor
        /// </summary>      
        public NewsSection(string uri, string displayText)
        {
            this.uri = uri;
            this.displayText = displayText;
            childCategories = new List<NewsSection>();
            // UriUtil derives both IDs from uri here, once, so they are not recomputed later; this
            // always replaces the int[1] initializer.
            sourceID = UriUtil.GetNewsSourceID(uri);
            categoryIDs = UriUtil.GetNewsCategoryID(uri);
        }
              
        public string Uri
        {
            get { return uri; }
        }
        
        public string DisplayText
        {
            get { return displayText; }
        }
                
        public List<NewsSection> ChildCategories
        {
            get { return childCategories; }
        }

        public int SourceID
        {
            get { return sourceID; }
        }

        public int[] CategoryIDs
        {
            get { return categoryIDs; }
        }

        public override bool Equals(object obj)
        {
            // Null or a derived type returns false before the cast; after that only Uri is
            // compared.
            if (obj==null || obj.GetType()!=typeof(NewsSection))
            {
                return false;
            }
            return uri == ((NewsSection)obj).Uri;
        }
        
    }
}
