/*
 * Turns server-pushed market and system events into text messages on the main window.
 * HandleNotificationMessage routes a notification by market and message type to one of three
 * private handlers. Those handlers either update the server clock or build a message from numbered
 * fields. HandleBTSStockSuspensionResumption is called separately with an instrument's old and new
 * status values. Messages go to the flash news area, which is then shown, or, for circuit
 * breakers, to ShowMessage. Status notices are stamped with the ServerDateTime last set by
 * HandleWELSAVOServerDateTime, so a status change that arrives before any clock message shows
 * whatever value ServerDateTime held before.
 */
using System;
using System.Collections.Generic;
using FenneDor.Globals;
using FenneDor.Utils;
using System.Media;
using FenneDor.Data.Market;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Controller
{
    /// <summary>
    /// Handles Client View notification messages.
    /// Notification messages are broadcasted by the WELSAVO Server to the 
    /// Client View, usually involving server management, such as 
    /// connection terminated by WELSAVO Server.
    /// </summary>
    public class WELSAVONotificationsManager
    {
        /// <summary>
        /// Handles Stock Suspension / Trading Halt / Stock Frozen / Stock Resumption Notifications.
        /// Notification messages are broadcasted by the WELSAVO Server to the 
        /// Client View, usually involving notification on market alternation.
        /// </summary>
        public static void HandleBTSStockSuspensionResumption(Instrument instrument, object oldVal, object newVal)
        {
            // Any exception while building or showing the text is caught and discarded, so a
            // failed lookup or window call shows no notice and nothing reaches the caller.
            try
            {
                string str = "";

                // A null on either side means no transition can be judged, so nothing is shown.
                if (newVal != null && oldVal != null)
                {
                    // Trimming and upper-casing make the comparison ignore padding and case: old "
                    // a" and new "is " become "A" and "IS".
                    string oldStatus = oldVal.ToString().Trim().ToUpper();
                    string newStatus = newVal.ToString().Trim().ToUpper();

                    // The same status delivered again, after normalizing, produces no notice.
                    if (oldStatus != newStatus)
                    {
                        // These three codes share the suspension heading. The first letter then
                        // picks the order entry line: "IS" reads Forbidden and "AS" reads
                        // Authorized.
                        if (newStatus == "I" || newStatus == "IS" || newStatus == "AS")
                        {
                            str = "Stock Suspension / Trading Halt Notification:\r\n";
                            str += "\tCode: "
                                + WELSAVOGlobals.definitions.GetFieldDisplayValue(601, instrument)
                                + "\r\n";
                            str += "\tShortName: "
                                + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument)
                                + "\r\n";
                            str += "\tLongName: "
                                + WELSAVOGlobals.definitions.GetFieldDisplayValue(603, instrument)
                                + "\r\n";
                            // The time shown is the server clock last set by
                            // HandleWELSAVOServerDateTime, not the local machine time.
                            str += "\tDate & Time: "
                                + WELSAVOGlobals.mainWindow.ServerDateTime.ToString("dd/MM/yyyy HH:mm:ss")
                                + "\r\n";
                            if (newStatus.StartsWith("I"))
                            {
                                str += "\tOrder Entry: Forbidden\r\n";
                            }
                            else if (newStatus.StartsWith("A"))
                            {
                                str += "\tOrder Entry: Authorized\r\n";
                            }
                            // The text is added as flash news before the window is shown.
                            WELSAVOGlobals.mainWindow.NewFlashNews(str);
                            WELSAVOGlobals.mainWindow.ShowFlashNewsWindow();
                        }
                        else if (newStatus == "IG" || newStatus == "AG")
                        {
                            // "IG" and "AG" get the frozen heading but otherwise the same layout
                            // and the same first-letter rule, so "IG" reads Forbidden and "AG"
                            // reads Authorized.
                            str = "Stock Frozen Notification:\r\n";
                            str += "\tCode: "
                                + WELSAVOGlobals.definitions.GetFieldDisplayValue(601, instrument)
                                + "\r\n";
                            str += "\tShortName: "
                                + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument)
                                + "\r\n";
                            str += "\tLongName: "
                                + WELSAVOGlobals.definitions.GetFieldDisplayValue(603, instrument)
                                + "\r\n";
                            str += "\tDate & Time: "
                                + WELSAVOGlobals.mainWindow.ServerDateTime.ToString("dd/MM/yyyy HH:mm:ss")
                                + "\r\n";
                            if (newStatus.StartsWith("I"))
                            {
                                str += "\tOrder Entry: Forbidden\r\n";
                            }
                            else if (newStatus.StartsWith("A"))
                            {
                                str += "\tOrder Entry: Authorized\r\n";
                            }
                            WELSAVOGlobals.mainWindow.NewFlashNews(str);
                            WELSAVOGlobals.mainWindow.ShowFlashNewsWindow();
                        }
                        else if (newStatus == "A")
                        {
                            // A move to "A" is announced only when it leaves one of the suspension
                            // codes. Leaving "IG", "AG" or any other code for "A" shows nothing.
                            if (oldStatus == "I" || oldStatus == "IS" || oldStatus == "AS")
                            {
                                // Unlike the two notices above, the resumption notice has no order
                                // entry line.
                                str = "Stock Resumption Notification:\r\n";
                                str += "\tCode: "
                                    + WELSAVOGlobals.definitions.GetFieldDisplayValue(601, instrument)
                                    + "\r\n";
                                str += "\tShortName: "
                                    + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument)
                                    + "\r\n";
                                str += "\tLongName: "
                                    + WELSAVOGlobals.definitions.GetFieldDisplayValue(603, instrument)
                                    + "\r\n";
                                str += "\tDate & Time: "
                                    + WELSAVOGlobals.mainWindow.ServerDateTime.ToString("dd/MM/yyyy HH:mm:ss")
                                    + "\r\n";
                                WELSAVOGlobals.mainWindow.NewFlashNews(str);
                                WELSAVOGlobals.mainWindow.ShowFlashNewsWindow();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        // Handle client side notification, raised by WELSAVO Server, 
        // reflecting major market announcements.
        public static void HandleNotificationMessage(int marketID, int messageTypeID,
            Dictionary<int, string> fields)
        {
            // Any other market ID, and any message type not listed under its market, falls through
            // and is ignored without logging.
            switch (marketID)
            {
                // Common announcement
                case 0:
                    switch (messageTypeID)
                    {
                        // Server datetime
                        case 100:
                            HandleWELSAVOServerDateTime(fields);
                            break;

                        // General announcement
                        case 101:
                            HandleGeneralAnnouncement(fields);
                            break;
                    }
                    break;

                // BTS message
                case 1:
                    switch (messageTypeID)
                    {
                        // Circuit breaker
                        case 105:
                            BTSCircuitBreakerMessage(fields);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Joins up to three optional fields into one flash news message, skipping missing keys. If
        /// none are present, an empty message is still posted and the window shown. There is no
        /// try/catch here, so a null dictionary throws to the caller of HandleNotificationMessage.
        /// </summary>
        private static void HandleGeneralAnnouncement(Dictionary<int, string> fields)
        {
            string message = "";
            if (fields.ContainsKey(1000))
            {
                // Bare line feeds become CR LF for display. The first two fields each end with a
                // blank line, and the third gets a leading dash. For example, 1000 = "Halt\nNow"
                // and 1002 = "Desk" give "Halt\r\nNow\r\n\r\n- Desk\r\n".
                message += fields[1000].ToString().Replace("\n", "\r\n") + "\r\n";
                message += "\r\n";
            }
            if (fields.ContainsKey(1001))
            {
                message += fields[1001].ToString().Replace("\n", "\r\n") + "\r\n";
                message += "\r\n";
            }
            if (fields.ContainsKey(1002))
            {
                message += "- " + fields[1002].ToString().Replace("\n", "\r\n") + "\r\n";
            }

            WELSAVOGlobals.mainWindow.NewFlashNews(message);
            WELSAVOGlobals.mainWindow.ShowFlashNewsWindow();
        }

        /// <summary>
        /// Adds each of four optional fields only when present, always in the same order, then
        /// appends a fixed trailer every time. The result goes to ShowMessage rather than to flash
        /// news.
        /// </summary>
        private static void BTSCircuitBreakerMessage(Dictionary<int, string> fields)
        {
            string message = "Index Circuit Breaker Trigerred\r\n";

            if (fields.ContainsKey(1040))
            {
                message += "Index ISIN: " + fields[1040].ToString() + "\r\n";
            }

            if (fields.ContainsKey(1041))
            {
                message += "Index Value at Trigger: " + fields[1041].ToString() + "\r\n";
            }

            if (fields.ContainsKey(1042))
            {
                message += "Threshold Value: " + fields[1042].ToString() + "\r\n";
            }

            if (fields.ContainsKey(1043))
            {
                message += "Previous Day Closing Index: " + fields[1043].ToString() + "\r\n";
            }

            // The blank line separates the field values from the fixed trailer.
            message += "\r\n";
            message += "At this time Brokers still able to:\r\n";
            message += "- key in orders\r\n";
            message += "- modify orders\r\n";
            message += "- withdraw orders\r\n";
            message += "- buying in orders\r\n";
            message += "- no market orders\r\n";
            message += "However, no matching will be executed.\r\n";

            WELSAVOGlobals.mainWindow.ShowMessage(message);
        }

        /// <summary>
        /// A missing field 1003 or a null main window leaves the clock unchanged.
        /// </summary>
        private static void HandleWELSAVOServerDateTime(Dictionary<int, string> fields)
        {
            try
            {
                if (fields.ContainsKey(1003) && WELSAVOGlobals.mainWindow != null)
                {
                    string datetime = fields[1003];
                    // The value must be exactly 14 digits in year, month, day, hour, minute,
                    // second order, and the null provider means the current culture is used. A
                    // malformed value throws FormatException, which is logged below, and
                    // ServerDateTime keeps its old value.
                    WELSAVOGlobals.mainWindow.ServerDateTime = DateTime.ParseExact(datetime, "yyyyMMddHHmmss", null);
                    // The refresh follows the assignment so the window displays the newly parsed
                    // time.
                    WELSAVOGlobals.mainWindow.RefreshServerDateTime();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a bad clock message never reaches the
                // caller.
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
