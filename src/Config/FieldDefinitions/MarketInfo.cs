/*
 * Groups the FieldInfo definitions of one market, keyed by FID, and keeps two sorted subsets of
 * them. The class acts as its own comparer and orders fields by header text, so both subset lists
 * are alphabetical after each add.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenneDor.Data.Market;
using System.Xml.Serialization;

namespace FenneDor.Config.FieldDefinitions {
	public class MarketInfo : Comparer<FieldInfo> {
		private int id;
		private string name;
		private Dictionary<int, FieldInfo> fields;
		private List<FieldInfo> customizableFields;
		private List<FieldInfo> downloaderFields;

		public MarketInfo(int id, string name) {
			this.id = id;
			this.name = name;
			fields = new Dictionary<int, FieldInfo>();
			customizableFields = new List<FieldInfo>();
			downloaderFields = new List<FieldInfo>();
		}

		public int ID {
			get { return id; }
		}

		public string Name {
			get { return name; }
		}

		public Dictionary<int, FieldInfo> Fields {
			get { return fields; }
		}

		public List<FieldInfo> CustomizableFields {
			get { return customizableFields; }
		}

		public List<FieldInfo> DownloaderFields {
			get { return downloaderFields; }
		}

		/// <summary>
		/// Only FIDs already in Fields are added, so Fields must be filled first. Unknown FIDs are
		/// skipped without notice, and a repeated FID is added again.
		/// </summary>
		public void AddDownloaderFields(int[] dFList) {
			foreach(int fid in dFList) {
				if(Fields.ContainsKey(fid)) {
					downloaderFields.Add(Fields[fid]);
				}
			}
			downloaderFields.Sort(this);
		}

		/// <summary>
		/// Follows the same rules as AddDownloaderFields, applied to the customizable list.
		/// </summary>
		public void AddCustomizableFields(int[] cFList) {
			foreach(int fid in cFList) {
				if(Fields.ContainsKey(fid)) {
					customizableFields.Add(Fields[fid]);
				}
			}
			customizableFields.Sort(this);
		}

		#region IComparer<FieldInfo> Members

		/// <summary>
		/// Compares header texts with culture-invariant comparison. If either header text is null,
		/// the pair counts as equal.
		/// </summary>
		public override int Compare(FieldInfo x, FieldInfo y) {
			if (x.DefaultHeaderText == null || y.DefaultHeaderText == null) return 0;
			return Comparer.DefaultInvariant.Compare(x.DefaultHeaderText, y.DefaultHeaderText);
		}

		#endregion
	}
}
