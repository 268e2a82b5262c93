/*
 * Publishes market data over DDE. A topic names an instrument as "market&segment&key", and an item
 * names a field by its FID. Start subscribes to value-change events of a fixed set of market
 * segments, then registers the service. Each change triggers Advise, so subscribed clients get
 * fresh data pushed to them. Pushed and requested values both come from GetValue, which looks the
 * instrument up in the global cache and returns the field's text as null-terminated ASCII. The
 * running flag keeps Start and Stop from acting twice.
 */
using System;
using NDde.Server;
using FenneDor.Data.Market;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.Commons.Events;
using FenneDor.Utils;
using System.Text;

namespace FenneDor.Controller {
	public class FISDDEServer : DdeServer {
		private bool running = false;
		/// <summary>
		/// Filled once in the constructor with segments 1 to 6 of market 1 and segment 1 of market
		/// 5. It stays null if any of those lookups throws.
		/// </summary>
		private MarketSegment[] ActiveMarketSegments;

		public FISDDEServer(string service) : base(service) {
			try {
				ActiveMarketSegments = new MarketSegment[] { 
																										WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1], 
																										WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[2], 
																										WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[3], 
																										WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[4], 
																										WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[5],
																										WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[6], 
																										WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1] 
																									};
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		/// <summary>
		/// Does nothing when the DDE package feature is off or the server is already running.
		/// Segment events are hooked before Register, so changes are tracked from the moment
		/// clients can connect.
		/// </summary>
		public void Start() {
			if (!WELSAVOGlobals.packageManager.DDEEnabled || running) {
				return;
			}
			try {
				RegisterToMarketSegments();
				Register();
				running = true;
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		/// <summary>
		/// running is cleared in the finally block, so Start can run again even after a failed
		/// unregister.
		/// </summary>
		public void Stop() {
			if(!running) {
				return;
			}
			try {
				UnregisterToMarketSegments();
				Unregister();
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			} finally {
				running = false;
			}
		}

		#region Event Registrations

		public void RegisterToMarketSegments() {
			try {
				foreach(MarketSegment marketSegment in ActiveMarketSegments) {
					RegisterToMarketSegment(marketSegment);
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public void UnregisterToMarketSegments() {
			try {
				foreach(MarketSegment marketSegment in ActiveMarketSegments) {
					UnregisterToMarketSegment(marketSegment);
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		private void RegisterToMarketSegment(MarketSegment marketSegment) {
			try {
				marketSegment.ChildInstrumentValueChange += new EventHandler(marketSegment_ChildInstrumentValueChange);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		private void UnregisterToMarketSegment(MarketSegment marketSegment) {
			try {
				// Removing a newly created delegate works because delegates compare equal when
				// they share the same target and method.
				marketSegment.ChildInstrumentValueChange -= new EventHandler(marketSegment_ChildInstrumentValueChange);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		/// <summary>
		/// The sender is the changed Instrument, and the args carry the changed FID. Instruments in
		/// market 1 segment 1 are also advised under the stock-code form of their key, so clients
		/// subscribed by either name are updated.
		/// </summary>
		private void marketSegment_ChildInstrumentValueChange(object sender, EventArgs e) {
			try {
				Instrument instr = (Instrument)sender;
				int fid = ((BlinkCellEventArgs)e).FID;

				string item = instr.MarketID + "&" + instr.MarketSegment.MarketSegmentID + "&" + instr.Key;

				Advise(item, "" + fid);

				if (instr.MarketID == 1 && instr.MarketSegment.MarketSegmentID == 1) {
					item = instr.MarketID + "&" + instr.MarketSegment.MarketSegmentID + "&" + WELSAVODataUtils.GetStockCodeFromCtpIsin(instr.Key);
					Advise(item, "" + fid);
				}

				// A change to FID 1 also advises FIDs 9 and 180. For market 1 segment 1, these go
				// to the stock-code item, because item was reassigned above.
				if (fid == 1) {
					Advise(item, "" + 9);
					Advise(item, "" + 180);
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		#endregion

		#region Delegates

		protected override bool OnBeforeConnect(string topic) {
			return true;
		}

		protected override void OnAfterConnect(DdeConversation conversation) {
		}

		protected override void OnDisconnect(DdeConversation conversation) {
		}

		/// <summary>
		/// Only format 1, the Windows text clipboard format, is accepted for advise links; other
		/// formats are refused.
		/// </summary>
		protected override bool OnStartAdvise(DdeConversation conversation, string item, int format) {
			if(format == 1) {
				return true;
			}

			return false;
		}

		protected override void OnStopAdvise(DdeConversation conversation, string item) {
		}

		protected override ExecuteResult OnExecute(DdeConversation conversation, string command) {
			return ExecuteResult.Processed;
		}

		protected override PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format) {
			return PokeResult.Processed;
		}

		protected override RequestResult OnRequest(DdeConversation conversation, string item, int format) {
			try {
				if(format == 1) {
					String instrumentTopic = conversation.Topic;
					String field = item;

					// A market 1 segment 1 topic can be given by stock code. It is converted to
					// the cache key unless the code contains both "MYN" and "-".
					if(instrumentTopic.StartsWith("1&1&")) {
						string stockCode = instrumentTopic.Replace("1&1&", "");

						if(!stockCode.Contains("MYN") || !stockCode.Contains("-")) {
							instrumentTopic = "1&1&" + WELSAVODataUtils.GetCtpIsinFromStockCode(stockCode);
						}
					}

					return new RequestResult( GetValue(instrumentTopic, field) );
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
			return RequestResult.NotProcessed;
		}

		protected override byte[] OnAdvise(string instrument, string field, int format) {
			byte[] values = null;
			try {
				if(instrument.StartsWith("1&1&")) {
					string stockCode = instrument.Replace("1&1&", "");

					if(!stockCode.Contains("MYN") || !stockCode.Contains("-")) {
						instrument = "1&1&" + WELSAVODataUtils.GetCtpIsinFromStockCode(stockCode);
					}
				}

				values = GetValue(instrument, field);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
			return values;
		}

		#endregion

		/// <summary>
		/// For example, topic "1&amp;1&amp;X" with item "2" parses to market 1, segment 1, code X
		/// and FID 2. The reply is the value's ToString text, or "NULL" for a null value, or
		/// "NOINSTR" when the instrument is not found. It stays "ERROR" for a malformed topic or
		/// item, or when an exception is thrown.
		/// </summary>
		protected byte[] GetValue(string instrumentId, string field) {
			int marketId = 0;
			int marketSegmentId = 0;

			int fid = 0;
			string str = "ERROR";
			object val = null;

			try {
				string[] ids = instrumentId.Split(new char[] { '&' });

				if (ids.Length == 3 && int.TryParse(ids[0], out marketId) && int.TryParse(ids[1], out marketSegmentId) && int.TryParse(field, out fid)) {
					string instrumentCode = ids[2];
					Instrument instr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(marketId, marketSegmentId, instrumentCode);
					if(instr != null) {
						val = WELSAVOGlobals.definitions.GetFieldValueWithNoException(fid, instr);

						if(val != null) {
							str = val.ToString();
						} else {
							str = "NULL";
						}
					} else {
						str = "NOINSTR";
					}
				} else {
					str = "ERROR";
				}
			} catch (Exception ex) {
        Console.WriteLine(ex.Message);
      } 

			return Encoding.ASCII.GetBytes(str + "\0");
		}

		public static void DDETesting() {
			System.Random rnd = new System.Random(10);

			int[] fids = new int[] { 2, 202, 203, 3, 1, 5, 6 };

			while(true) {
				foreach(int fid in fids) {
					WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments["7223"].Fields[fid] = rnd.Next();
				}
			}
		}

	}
}
