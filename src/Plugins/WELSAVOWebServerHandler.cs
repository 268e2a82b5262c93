/*
 * Receives a broadcast feed over TCP and applies its records to the market data cache or to the
 * notifications manager. FISBCFHandler owns two background threads that share one queue and one
 * SyncEvents pair. BCFReader connects, logs in, splits the byte stream into delimited records and
 * enqueues the valid ones. BCFProcessor waits for a new-item or exit signal, drains the queue and
 * parses each record into WELSAVOMessage objects. When either thread ends it sets the exit event,
 * which stops the other as well; Start must run before Stop, and Stop sends a logout before
 * forcing the socket closed.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using FenneDor.View.CustomControls.Dock;
using FenneDor.Utils;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Controller;

namespace FenneDor.Plugins
{
	/// <summary>
	/// Owns the reader and processor pair and turns their events into its own Connected and Stopped
	/// events, which are raised on the reader thread, not on the caller's thread.
	/// </summary>
	internal class FISBCFHandler
	{
		private BCFReader bcfReader;
		private BCFProcessor bcfProcessor;

		private Thread bcfReaderThread;
		private Thread bcfProcessorThread;

		/// <summary>
		/// The one queue both workers share; the reader's enqueue and the processor's dequeue both
		/// lock its ICollection.SyncRoot.
		/// </summary>
		private Queue<List<byte>> bcfRecordQueue = new Queue<List<byte>>();
		private SyncEvents syncEvents = new SyncEvents();

		/// <summary>
		/// Set by the Terminated handlers and cleared again on each Start.
		/// </summary>
		public bool bcfReaderTerminated = false;
		private bool bcfProcessorTerminated = false;

		public enum BCFHandlerStatus {Connecting = 0, Running = 1, Stopped = 2};

		/// <summary>
		/// Goes to Connecting in Start, to Running when the reader reports a connection, and back
		/// to Stopped when the reader terminates.
		/// </summary>
		private BCFHandlerStatus status = BCFHandlerStatus.Stopped;
		public BCFHandlerStatus Status
		{
			get {return (status);}
		}

		private long totalBytesRead = 0;
		public long TotalBytesRead
		{
			// Reads the reader's live counters, which ThreadRun resets to zero at the start of
			// each run.
			get {return (bcfReader.totalBytesRead);}
		}

		private long totalPacketsRead = 0;
		public long TotalPacketsRead
		{
			get {return (bcfReader.totalPacketsRead);}
		}

		private long totalErrorPackets = 0;
		public long TotalErrorPackets
		{
			get {return (bcfReader.totalErrorPackets);}
		}

		public bool stopRequestByUser = false;

		/// <summary>
		/// Both workers get the same queue and SyncEvents instances, which is how records and stop
		/// signals pass between them.
		/// </summary>
		public FISBCFHandler()
		{
			bcfReader = new BCFReader(bcfRecordQueue, syncEvents);
			bcfProcessor = new BCFProcessor(bcfRecordQueue, syncEvents);

			bcfReader.Terminated += new EventHandler(bcfReader_Terminated);
			bcfReader.Connected += new EventHandler(bcfReader_Connected);
			bcfProcessor.Terminated += new EventHandler(bcfProcessor_Terminated);
		}

		public event EventHandler Connected;
		public event EventHandler Stopped;
	

		public void Start()
		{
			// New Thread objects are made on each call because a finished thread cannot be
			// restarted; the worker objects and their event subscriptions are reused.
			bcfReaderThread = new Thread(bcfReader.ThreadRun);
			bcfProcessorThread = new Thread(bcfProcessor.ThreadRun);

			// Background threads do not keep the process alive once the foreground threads have
			// ended.
			bcfReaderThread.IsBackground = true;
			bcfProcessorThread.IsBackground = true;
			bcfReaderTerminated = false;
			bcfProcessorTerminated = false;
			stopRequestByUser = false;
			// Clearing both events drops any exit signal left by a previous run; otherwise the new
			// threads would find it set and stop at once.
			syncEvents.NewItemEvent.Reset();
			syncEvents.ExitThreadEvent.Reset();

			status = BCFHandlerStatus.Connecting;

			bcfReaderThread.Start();
			bcfProcessorThread.Start();
			bcfReaderTerminated = false;
			bcfProcessorTerminated = false;
		}

		private void bcfReader_Connected(object sender, System.EventArgs e)
		{
			// Runs on the reader thread right after a socket connects and before the login is
			// sent.
			status = BCFHandlerStatus.Running;
			if (Connected != null)
				Connected(this, null);
		}

		private void bcfReader_Terminated(object sender, System.EventArgs e)
		{
			// Only the reader's end marks the handler Stopped and raises Stopped; the processor's
			// end just sets its own flag.
			status = BCFHandlerStatus.Stopped;
			bcfReaderTerminated = true;
			if (Stopped != null)
				Stopped(this, null);
		}

		private void bcfProcessor_Terminated(object sender, System.EventArgs e)
		{
			bcfProcessorTerminated = true;
		}

		/// <summary>
		/// Stop FISBCFHandler
		/// </summary>
		public void Stop()
		{
			try
			{
				// Marks the stop as user-driven in this public flag, which other code can read.
				stopRequestByUser = true;
				//do logout operation.
				
				string strRequest = "logout " + WELSAVOGlobals.session.SessionID;
				try
				{
					// Uses the same socket the login went out on; once the reader has ended,
					// bcfSocket is null and the resulting exception lands in this catch.
					bcfReader.bcfSocket.Send(Encoding.ASCII.GetBytes(strRequest));
				}
				catch (Exception ex)
				{
					WELSAVOExceptions.LogToConsole(ex);
				}

				//wait for 1 sec, for broadcaster to receive the logout.
				Thread.Sleep(1000);

				//wait until the bcfReader is stopped. If it is not stopped after 1 sec, close the socket and go ahead
				if (bcfReader.status != BCFHandlerStatus.Stopped)
				{
					// Closing the socket makes a pending blocking Receive throw, which ends the
					// reader's loop; the reader's finally block then raises Terminated.
					bcfReader.bcfSocket.Close();

					//this may be true eventhough the reader is in running state.
					//When the reader is recieving connecting, and the user cancels, it will close the socket, this will cause an socket exception
					//and it will terminate, so, this thread should be set to exit in that condition as well.
					syncEvents.ExitThreadEvent.Set();

					//the reader thread will exit in some random time. so there is no need of a join here.
				}
			}	
			catch (Exception e) 
			{
				WELSAVOExceptions.LogToConsole(e);
			}
		}


		#region Classes

		/// <summary>
		/// Connects to a broadcaster, logs in and frames the incoming bytes into records.
		/// </summary>
		public class BCFReader
		{
			public event EventHandler Connected;
			public event EventHandler Terminated;

			//socket; a ProxySocket, whose own Connect goes through the proxy when one is set
			public Org.Mentalis.Network.ProxySocket.ProxySocket bcfSocket = null;
			/// <summary>
			/// The reader's own status, separate from the handler's; Stop polls it to decide
			/// whether to force the socket closed.
			/// </summary>
			public BCFHandlerStatus status;

			/// <summary>
			/// Plain ints written by the reader thread and read through the handler's long
			/// properties.
			/// </summary>
			public int totalBytesRead = 0;
			public int totalPacketsRead = 0;
			public int totalErrorPackets = 0;

			Queue<List<byte>> bcfRecordQueue;
			SyncEvents syncEvents;

			public BCFReader(Queue<List<byte>> queue, SyncEvents e)
			{
				bcfRecordQueue = queue;
				syncEvents = e;
			}


			public void ThreadRun()
			{
				// Index into the broadcaster list for step 3; it only advances when a connect
				// attempt throws SocketException.
				int broadcasterCount = 0;
				string ip = "";
				int port = 0;
				totalBytesRead = 0;
				totalPacketsRead = 0;
				totalErrorPackets = 0;
				// Declared outside the receive loop so that a record split across two Receive
				// calls keeps collecting bytes; bytes that arrive before any start delimiter also
				// collect here and later fail ValidRecord.
				List<byte> bcfRecord = new List<byte>();

				status = BCFHandlerStatus.Connecting;

				try
				{
					// create socket
					//1 proxy socket
					try
					{
						if (WELSAVOGlobals.proxySettings.UseProxy)
						{
							// Both branches build a ProxySocket, and only this one sets the proxy
							// type, endpoint and credentials; ProxyHost must be an IP address
							// literal, because IPAddress.Parse throws on a host name, and that
							// exception is only logged.
							bcfSocket = new Org.Mentalis.Network.ProxySocket.ProxySocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
							#region set the proxy socket settings
							//proxy setting
							Org.Mentalis.Network.ProxySocket.ProxySocket socket = (Org.Mentalis.Network.ProxySocket.ProxySocket) bcfSocket;
							//set the proxy type
							switch (WELSAVOGlobals.proxySettings.Type)
							{
								case Config.ConnectionInfoDefinitions.ProxySettings.ProxyType.Socks4:
									socket.ProxyType = Org.Mentalis.Network.ProxySocket.ProxyTypes.Socks4;
									break;
								case Config.ConnectionInfoDefinitions.ProxySettings.ProxyType.Socks5:
									socket.ProxyType = Org.Mentalis.Network.ProxySocket.ProxyTypes.Socks5;
									break;
								default:
									break;
							}

							//proxy endpoint
							socket.ProxyEndPoint = new IPEndPoint(IPAddress.Parse(WELSAVOGlobals.proxySettings.ProxyHost), WELSAVOGlobals.proxySettings.ProxyPort);

							//authentication
							if (WELSAVOGlobals.proxySettings.ProxyUser != "")
							{
								socket.ProxyUser = WELSAVOGlobals.proxySettings.ProxyUser;
								socket.ProxyPass = WELSAVOGlobals.proxySettings.ProxyPassword;
							}
							#endregion set the proxy socket settings
						}
						else
						{
							bcfSocket = new Org.Mentalis.Network.ProxySocket.ProxySocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
						}
					}
					catch (Exception e)
					{
						WELSAVOExceptions.LogToConsole(e);
					}
			
					//2 senty - if primary and backup broadcaster is defined, this section will be called
					if (WELSAVOGlobals.session.BroadcasterIP != null && WELSAVOGlobals.session.BroadcasterPort != 0)
					{
						try
						{
							ip = WELSAVOGlobals.session.BroadcasterIP;
							port = WELSAVOGlobals.session.BroadcasterPort;
							bcfSocket.Connect(ip, port);
							status = BCFHandlerStatus.Running;
						}
						catch (Exception e)
						{
							WELSAVOExceptions.LogToConsole("Couldn't connect to Primary Broadcaster (" + ip + ", " + port + ")", e);
						}
					}
					// The backup is tried only when no primary was configured or the primary
					// connect failed; the same socket object is reused.
					if (status != BCFHandlerStatus.Running && WELSAVOGlobals.session.BackupBroadcasterIP != null && WELSAVOGlobals.session.BackupBroadcasterPort != 0)
					{
						try
						{
							ip = WELSAVOGlobals.session.BackupBroadcasterIP;
							port = WELSAVOGlobals.session.BackupBroadcasterPort;
							bcfSocket.Connect(ip, port);
							status = BCFHandlerStatus.Running;
						}
						catch (Exception e)
						{
							WELSAVOExceptions.LogToConsole("Couldn't connect to Backup Broadcaster (" + ip + ", " + port + ")", e);
						}
					}

					//3 balancer - Ignore the balancer and keep connecting until any one is available
					while (!syncEvents.ExitThreadEvent.WaitOne(0, false) && status != BCFHandlerStatus.Running)
					{
						try
						{
							// Tries each list entry once, in order; for example, with three
							// entries where the first two refuse, attempts go to indices 0, 1 and
							// 2 and stop at the first success. When the list runs out the loop
							// breaks, and the exit-event check before each attempt lets Stop
							// cancel the search.
							if (broadcasterCount < WELSAVOGlobals.definitions.BCFBroadcasterList.Count)
							{
								ip = WELSAVOGlobals.definitions.BCFBroadcasterList[broadcasterCount].BroadcasterIP;
								port = WELSAVOGlobals.definitions.BCFBroadcasterList[broadcasterCount].BroadcasterPort;
								bcfSocket.Connect(ip, port);
								//connected to the server. so no need of anymore connections
								status = BCFHandlerStatus.Running;
							}
							else
							{
								//no more broadcasters available.
								//must be server down.
								//must be request for cancel
								break;
							}
						}
						catch (SocketException e)
						{
							WELSAVOExceptions.LogToConsole(e, "Couldn't connect to (" + ip + ", " + port + "). Retrying ... ");
							broadcasterCount++;
						}
					}
					// Returning from inside the try still runs the finally block, so the handler
					// still receives Terminated and moves to Stopped.
					if (status != BCFHandlerStatus.Running)
					{
						syncEvents.ExitThreadEvent.Set();
						return;
					}

					//4 set connected status
					if (Connected != null)
						Connected(this, null);

					//5 login
					string strLogin = "login " + WELSAVOGlobals.session.SessionID;
					// The login is sent after Connected is raised, so Connected subscribers run
					// before the login goes out.
					bcfSocket.Send(Encoding.ASCII.GetBytes(strLogin));

					int result = 0;

					// Each Receive fills at most 4096 bytes; result tells how many of them are
					// valid.
					byte[] bytes = new byte[4096];

					bcfSocket.Blocking = true;

					//get data and save it in thread queue

					// Specifies the total per-socket buffer space that the underlying service provider allocates for receive buffering for this socket. 
					bcfSocket.ReceiveBufferSize = 16384;

					// Each pass receives one chunk; a SocketException or a zero-length read ends
					// the loop, and so does the exit event at the next check.
					while (!syncEvents.ExitThreadEvent.WaitOne(0,false))
					{
						// The processor takes this same lock, which is held here only while a
						// record is enqueued, so the queue can be drained during a receive.
						{
							result = 0;
							try
							{
                                result = bcfSocket.Receive(bytes);
                            }
							catch (SocketException)
							{
								break;
							}
							if (result <= 0)
							{						
								break;
							}

							// Counts every received byte, including the bytes of records that are
							// later rejected.
							totalBytesRead += result;
							for(int i = 0; i < result; i++)
							{
								byte b = bytes[i];
								switch(b)
								{
									// A start delimiter discards whatever was collected, then
									// copies itself plus the next 22 bytes (23 in all) as the
									// header without inspecting them, so delimiter values inside
									// the header are not treated as framing. If the chunk ends
									// first, another Receive goes into the same buffer and copying
									// restarts at index 0.
									case (byte) FieldDelimeter.MESSAGE_DELIMETER1:
									{
										bcfRecord = new List<byte>();
										int headerSize = 0;
										while (headerSize <= 22)
										{
											while (headerSize <= 22 && i < result)
											{
												bcfRecord.Add(bytes[i]);
												headerSize++;
												i++;
											}
											//read rest of the header if it is not complete, ie. headersize <= 22
											if (headerSize <= 22)
											{
												//wait until some data comes in.
												try
												{
                                                    result = bcfSocket.Receive(bytes);
                                                }
												catch (SocketException)
												{
													break;
												}
												if (result <= 0)
												{
													break;
												}

												//start reading from 0 index again after reading the part of header.
												i = 0;
											}
										}
										// The copy loop leaves i one past the last header byte;
										// stepping back lets the for loop's i++ land on that byte.
										i--;
									}
										break;

									case (byte) FieldDelimeter.MESSAGE_DELIMETER2:
									{
										// The end delimiter is stored in the record so ValidRecord
										// can check it as the last byte.
										bcfRecord.Add(b);
										if (ValidRecord(bcfRecord))
										{
											// The lock is held only for the enqueue, and the
											// signal is sent afterwards; several Sets may wake the
											// processor only once, which still works because each
											// wake-up drains the whole queue.
											lock (((ICollection)bcfRecordQueue).SyncRoot)
											{
												bcfRecordQueue.Enqueue(bcfRecord);
											}
											syncEvents.NewItemEvent.Set();
											totalPacketsRead++;
      									}
										else
										{
											totalErrorPackets++;
										}
									}
										break;

									default:
										bcfRecord.Add(b);
										break;
								}
							}
						}
					}

				}
				catch (Exception e) 
				{
					WELSAVOExceptions.LogToConsole(e);
				}
				finally
				{
					// Setting exit here stops the processor too, whatever ended the reader.
					syncEvents.ExitThreadEvent.Set();

					// Records still in the queue when the reader ends are discarded, not
					// processed.
					bcfRecordQueue.Clear();
					status = BCFHandlerStatus.Stopped;
					if (bcfSocket != null)
					{
						bcfSocket.Close();
					}
					bcfSocket = null;

					//Raise Terminated Event
					if (Terminated != null)
						Terminated(this, null);
				}
			}


			/// <summary>
			/// Checks framing: at least 24 bytes, the start and end delimiters in place, and a
			/// big-endian length in bytes 4 and 5 equal to the byte count minus 24. For example,
			/// bytes 4 and 5 of 0x01 and 0x02 give 258, so the record must hold 282 bytes. A
			/// framing failure still runs the length check, but the result stays false.
			/// </summary>
			private bool ValidRecord(List<byte> bcfRecord)
			{
				bool valid = true;

				//a record must hold at least the header and the tail
				if (bcfRecord == null || bcfRecord.Count < 22 + 2)
				{
					return (false);
				}

				//check header and tail
				if (bcfRecord[0] != (byte) FieldDelimeter.MESSAGE_DELIMETER1 || bcfRecord[bcfRecord.Count - 1] != (byte) FieldDelimeter.MESSAGE_DELIMETER2)
				{
					valid = false;
				}
				//get length
				ushort theLength = bcfRecord[4];
				theLength = (ushort) ((theLength << 8) | bcfRecord[5]);

				if (theLength != (bcfRecord.Count - 22 - 2))
				{
					valid = false;
				}

				return (valid);
			}
		}

		/// <summary>
		/// Parses queued records on its own thread and pushes the results into the market data
		/// cache or the notifications manager.
		/// </summary>
		public class BCFProcessor
		{
			public event EventHandler Terminated;

			private const int KEY_FIELD_ID = 0;

			Queue<List<byte>> bcfRecordQueue;
			SyncEvents syncEvents;

			/// <summary>
			/// Sequence number of the last parsed record; zero means none has been seen yet, so the
			/// first record is never counted as a gap.
			/// </summary>
			private uint prevSeqNum = 0;
			private int totalErrorPackets = 0;

			public BCFProcessor(Queue<List<byte>> queue, SyncEvents e)
			{
				bcfRecordQueue = queue;
				syncEvents = e;
			}

			
			public void ThreadRun()
			{
				try
				{
					int count= 0;

					//index 1 of the event array is the exit event
					while (WaitHandle.WaitAny(syncEvents.EventArray) != 1)
					{
						// WaitAny returned 0, a new-item signal that the auto-reset event has
						// already cleared. The lock is held while every queued record is parsed,
						// so the reader waits at its enqueue until the queue is empty.
						Monitor.Enter(((ICollection)bcfRecordQueue).SyncRoot);
						try
						{
							while (bcfRecordQueue.Count > 0)
							{
								//dequeue and process
								List<byte> bcfRecord = bcfRecordQueue.Dequeue();

								ParseRecord(bcfRecord);
							}
						}
						finally
						{
							Monitor.Exit(((ICollection)bcfRecordQueue).SyncRoot);
						}

						count++;
					}
				}
				catch (Exception e) 
				{
					WELSAVOExceptions.LogToConsole(e);
				}
				finally
				{
					// If an exception escapes the loop, setting exit also stops the reader at its
					// next check between receives.
					syncEvents.ExitThreadEvent.Set();
					bcfRecordQueue.Clear();

					//Raise Terminated Event
					if (Terminated != null)
						Terminated(this, null);
				}
			}

			/// <summary>
			/// Reads header fields from fixed offsets, then walks the payload from index
			/// bcfRecord[3] + 1, switching on delimiters. Each case consumes its digits or text and
			/// steps i back by one, so the for loop's increment revisits the byte that stopped it,
			/// which may be the next delimiter. Bytes that match no case are skipped.
			/// </summary>
			private void ParseRecord(List<byte> bcfRecord)
			{
				//get header fields
				byte protocolVersion = bcfRecord[1];
				byte bcfVersion = bcfRecord[2];
				byte firstCharValue = bcfRecord[3];

				ushort length = bcfRecord[4];
				length = (ushort) ((length << 8) | bcfRecord[5]);

				char feedID = (char) bcfRecord[6];



				// Builds a big-endian 32-bit number from bytes 7 to 10.
				uint seqNum = bcfRecord[7];
				seqNum = seqNum << 8 | bcfRecord[8];
				seqNum = seqNum << 8 | bcfRecord[9];
				seqNum = seqNum << 8 | bcfRecord[10];


				//check
				if (prevSeqNum != 0 && seqNum != (prevSeqNum + 1))
				{
					// A gap, such as previous 41 and current 43, only bumps this counter, and the
					// record is still parsed; this counter belongs to the processor and is
					// separate from the reader's totalErrorPackets.
					totalErrorPackets++;
				}
				prevSeqNum = seqNum;

				int marketID = -1;
				int groupID = -1;
				int FID = -1;

				string val;

				StringBuilder strBuf = new StringBuilder();

				//parse
				WELSAVOMessage welsavoMessage = null;
				for (int i = firstCharValue + 1; i < bcfRecord.Count; i++)
				{
					byte b = bcfRecord[i];

					switch (b)
					{
						// Only digits are taken; an empty digit run makes Int32.Parse throw, which
						// leaves marketID at -1.
						case (byte) FieldDelimeter.MARKET_ID_START_DELIMETER:
							i++;
							marketID = -1;
							strBuf = new StringBuilder();
							while (i < bcfRecord.Count)
							{
								b = bcfRecord[i];
								if (Char.IsDigit((char) b))
								{
									strBuf.Append((char) b);
								}
								else
								{
									break;
								}
								i++;
							}
							try
							{
								marketID = Int32.Parse(strBuf.ToString());
							}
							catch (Exception e)
							{
								Console.WriteLine(e.Message + "\n" + e.StackTrace);
							}
							i--;
							break;

						// A group delimiter closes the current message and hands it to
						// ProcessWELSAVOMessage before a new one starts, so one record can carry
						// several groups; the new message takes the latest marketID as its FeedID.
						case (byte) FieldDelimeter.GROUP_ID_AND_FIELD_LIST_START_DELIMETER:
							i++;
							ProcessWELSAVOMessage(welsavoMessage);

							welsavoMessage = null;
							groupID = -1;
							strBuf = new StringBuilder();
							while (i < bcfRecord.Count)
							{
								b = bcfRecord[i];
								if (Char.IsDigit((char) b))
								{
									strBuf.Append((char) b);
								}
								else
								{
									break;
								}
								i++;
							}
							try
							{
								groupID = Int32.Parse(strBuf.ToString());
								// If the group number does not parse, welsavoMessage stays null.
								// Field values that follow then throw inside their try and are
								// dropped.
								welsavoMessage = new WELSAVOMessage(marketID, groupID);
							}
							catch (Exception e)
							{
								Console.WriteLine(e.Message + "\n" + e.StackTrace);
							}
							i--;
							break;

						case (byte) FieldDelimeter.FIELD_ID_START_DELIMETER:
							i++;
							// A field id that fails to parse stays -1, so the value that follows
							// is treated as a deletion.
							FID = -1;
							strBuf = new StringBuilder();
							while (i < bcfRecord.Count)
							{
								b = bcfRecord[i];
								if (Char.IsDigit((char) b) || b == 0x2d)
								{
									strBuf.Append((char) b);
								}
								else
								{
									break;
								}
								i++;
							}
							try
							{
								FID = Int32.Parse(strBuf.ToString());
							}
							catch (Exception e)
							{
								Console.WriteLine(e.Message + "\n" + e.StackTrace);
							}
							i--;
							break;

						// A value runs until the next group, field or market delimiter or the end
						// delimiter, so it may contain any other bytes, spaces included.
						case (byte) FieldDelimeter.FIELD_VALUE_START_DELIMETER:
							i++;
							val = "";
							strBuf = new StringBuilder();
							while (i < bcfRecord.Count)
							{
								b = bcfRecord[i];
								if (b != (byte) FieldDelimeter.GROUP_ID_AND_FIELD_LIST_START_DELIMETER && 
									b != (byte) FieldDelimeter.FIELD_ID_START_DELIMETER && 
									b != (byte) FieldDelimeter.MARKET_ID_START_DELIMETER &&
									b != (byte) FieldDelimeter.MESSAGE_DELIMETER2)
								{
									strBuf.Append((char) b);
								}
								else
								{
									break;
								}
								i++;
							}
							try
							{
								val = strBuf.ToString();

								// With no field id before it, the value is read as the number of a
								// field to delete; otherwise it sets that field, and a repeated id
								// keeps the last value.
								if (FID == -1)
								{
									int fidToDelete = Int32.Parse(val.Trim());
									welsavoMessage.DeleteFieldList.Add(fidToDelete);
								}
								else
								{
									welsavoMessage.FieldList[FID] = val;
								}
							}
							catch (Exception e)
							{
								Console.WriteLine(e.Message + "\n" + e.StackTrace);
							}
							// The reset means each value needs its own field id in front of it.
							FID = -1;

							i--;
							break;
					}
				}

				// Flushes the last message, which no later group delimiter closed.
				ProcessWELSAVOMessage(welsavoMessage);
			}


			/// <summary>
			/// Here we are going to handle both normal messages and System Messages
			/// </summary>
			/// <param name="welsavoMessage"></param>
			private void ProcessWELSAVOMessage(WELSAVOMessage welsavoMessage)
			{
				try
				{
					// A message with no set fields is dropped even when it lists deletions.
					if (welsavoMessage == null || welsavoMessage.FieldList == null || welsavoMessage.FieldList.Count == 0)
					{
						return;
					}

					// Group ids below 100 are market data, keyed by the trimmed value of field 0;
					// all other groups go to notifications.
					if (welsavoMessage.GroupID < 100)
					{
						//update market data cache
						if (!welsavoMessage.FieldList.ContainsKey(KEY_FIELD_ID))
						{
							WELSAVOExceptions.LogToConsole("FISBCFHandler.ProcessWELSAVOMessage: ERROR: Given WELSAVOMessage doesn't contain the key field: FeedID: " + welsavoMessage.FeedID + ", GroupID: " + welsavoMessage.GroupID);
							return;
						}

						string recordKey = welsavoMessage.FieldList[KEY_FIELD_ID].Trim();

						// Updates are applied before deletions for the same record key.
						WELSAVOGlobals.marketDataCache.CreateOrUpdateFields(welsavoMessage.FeedID, welsavoMessage.GroupID, recordKey, welsavoMessage.FieldList, true, true);
						WELSAVOGlobals.marketDataCache.DeleteFields(welsavoMessage.FeedID, welsavoMessage.GroupID, recordKey, welsavoMessage.DeleteFieldList);
					}
					else
					{
						WELSAVONotificationsManager.HandleNotificationMessage(welsavoMessage.FeedID, welsavoMessage.GroupID, welsavoMessage.FieldList);
					}
				}
				catch (Exception e)
				{
					WELSAVOExceptions.LogToConsole(e);
				}
			}
		}
		#endregion Classes


		#region Nested class: SyncEvents

		/// <summary>
		/// Helper class for thread synchronization through the use of Wait handles
		/// </summary>
		public class SyncEvents
		{
			private EventWaitHandle newItemEvent;
			private EventWaitHandle exitThreadEvent;
			private WaitHandle[] eventArray;

			public SyncEvents()
			{
				// Auto-reset: a wait consumes the signal, so several Sets made while the processor
				// is busy produce a single wake-up.
				newItemEvent = new AutoResetEvent(false);
				// Manual-reset: stays set until Start resets it, so every later check by either
				// thread sees it.
				exitThreadEvent = new ManualResetEvent(false);
				// The order matters, because the processor treats WaitAny index 1 as exit.
				eventArray = new WaitHandle[2];
				eventArray[0] = newItemEvent;
				eventArray[1] = exitThreadEvent;
			}

			public EventWaitHandle ExitThreadEvent
			{
				get {return exitThreadEvent;}
			}

			public EventWaitHandle NewItemEvent
			{
				get {return newItemEvent;}
			}
			public WaitHandle[] EventArray
			{
				get {return eventArray;}
			}
		}

		#endregion Nested class: SyncEvents
	}

	/// <summary>
	/// One group's worth of parsed data for a feed; FieldList maps a field id to its raw string
	/// value, and DeleteFieldList holds the ids to remove.
	/// </summary>
	internal class WELSAVOMessage
	{
		public WELSAVOMessage(int feedID, int groupID)
		{
			this.feedID = feedID;
			this.groupID = groupID;
		}


		private int feedID;
		public int FeedID
		{
			get {return feedID;}
		}

		private int groupID;
		public int GroupID
		{
			get {return groupID;}
		}

		private Dictionary<int, string> fieldList = new Dictionary<int, string>();
		public Dictionary<int, string> FieldList
		{
			get {return fieldList;}
		}

		private List<int> deleteFieldList = new List<int>();
		public List<int> DeleteFieldList
		{
			get {return deleteFieldList;}
		}
	}
}
