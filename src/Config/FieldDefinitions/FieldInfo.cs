/*
 * Describes one market-data field, identified by its FID, and how to read, display and filter that
 * field for an Instrument. The three public delegates start out bound to the private defaults
 * below and can be reassigned, so callers should go through the delegates. The display default
 * calls the GetValue delegate, so replacing the value getter also changes what is shown.
 */
using System;
using System.Collections.Generic;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
using FenneDor.Utils;
using System.Xml.Serialization;

namespace FenneDor.Config.FieldDefinitions {
	public class FieldInfo {
		public delegate object GetValueDelegate(Instrument instr);

		public delegate bool GetFilterResultDelegate(Instrument instr);

		private int fid;
		private string name;
		private string defaultHeaderText;
		private Type dataType;
		private FieldType fieldType;
		private Expression expression;
		private List<int> dependsOnFIDList;
		private List<int> dependentFIDList;

		public GetValueDelegate GetValue;
		public GetValueDelegate GetDisplayValue;
		public GetFilterResultDelegate GetFilterResult;

		public FieldInfo(int fid, string name, string defaultHeaderText, Type dataType) {
			this.fid = fid;
			this.name = name;
			this.defaultHeaderText = defaultHeaderText;
			this.dataType = dataType;

			fieldType = FieldType.Direct;
			GetValue = new GetValueDelegate(DefaultGetValue);
			GetDisplayValue = new GetValueDelegate(DefaultGetDisplayValue);
			GetFilterResult = new GetFilterResultDelegate(DefaultFilterResult);

			dependsOnFIDList = new List<int>();
			dependentFIDList = new List<int>();
		}

		public int FID {
			get { return fid; }
		}

		public string Name {
			get { return name; }
		}

		public string DefaultHeaderText {
			get { return defaultHeaderText; }
		}


		public Type DataType {
			get { return dataType; }
		}

		public FieldType FieldType {
			get { return fieldType; }
		}

		public override string ToString() {
			return defaultHeaderText;
		}

		public List<int> DependsOnFIDList {
			get { return dependsOnFIDList; }
		}

		public List<int> DependentFIDList {
			get { return dependentFIDList; }
		}

		/// <summary>
		/// Returns the instrument's stored value when it is present and non-null; otherwise it
		/// returns a typed zero chosen by FID range. FIDs 204 and 301 are tested before the 201–400
		/// range, so they get an Int64 zero. For example, FID 150 gives 0f, FID 250 gives int 0,
		/// and FID 0 or 500 give null.
		/// </summary>
		private object DefaultGetValue(Instrument instr) {
			if (instr.Fields.ContainsKey(fid)) {
				if(instr.Fields[fid] != null) {
					return instr.Fields[fid];
				}
			} 

			if(fid > 0 && fid <= 200) {
				return (float)0.0;
			} else if (fid == 204 || fid == 301) {
				return (Int64)0;
			} else if(fid > 200 && fid <= 400) {
				return (int)0;

			} 
			return null;
		}

		/// <summary>
		/// A special instrument shows blank for a null value, or for a value in FIDs 1–399 whose
		/// text parses as a double equal to zero. Otherwise a null becomes "0.000" for FIDs 1–199
		/// and "0" for FIDs 201–399. FID 200 and any FID outside those ranges get an empty string.
		/// </summary>
		private object DefaultGetDisplayValue(Instrument instr) {
			object value = GetValue(instr);
			if (instr.IsSpecial) {
				if (value == null || (fid > 0 && fid < 400 && double.Parse(value.ToString()) == 0)) {
					return "";
				}
			}

			if (value == null) {
				if (fid > 0 && fid < 200) {
					return "0.000";
				} else if (fid > 200 && fid < 400) {
					return "0";
				} else {
					return "";
				}
			} else {
				return value;
			}
		}

		private bool DefaultFilterResult(Instrument instr) {
			return true;
		}
	}
}
