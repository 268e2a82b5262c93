/*
 * Lets the user edit downloader profiles for one market and export that market's instruments to a
 * text file. Load fills the profile list and the three field lists from the global caches.
 * Choosing a profile copies its settings into the controls, and SaveProfile copies them back into
 * the profile object held in the profile combo box. The download click saves first, then writes an
 * optional header line and one line per instrument, either padded to fixed widths or joined by a
 * separator, and can pass the result through an external program. Sorting uses the control itself
 * as the IComparer: SortInstrumentsByFID stores the sort keys in fields, and Compare reads them
 * during List.Sort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;

using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Data.User.Downloader;
using FenneDor.Data.Market;

namespace FenneDor.View.CustomControls
{
    public partial class WELSAVODownloader : UserControl, IComparer<Instrument>
    {
        /// <summary>
        /// Chooses both the field definitions and the market whose instruments are exported. It is
        /// set only in the constructor.
        /// </summary>
        private int marketID;
        /// <summary>
        /// Sort state read by Compare, where -1 means no sort field. These fields are written only
        /// by SortInstrumentsByFID, just before each sort, so they hold the last export's keys
        /// rather than the current UI choice.
        /// </summary>
        private int sortByFID = -1;
        private SortOrder sortOrder = SortOrder.None;
        private int sortByFID2 = -1;
        private SortOrder sortOrder2 = SortOrder.None;

        public WELSAVODownloader(int marketID)
        {
            // Stored before InitializeComponent, because the Load handler indexes the field
            // definitions and market cache by this value.
            this.marketID = marketID;
            InitializeComponent();
        }

        // Market ID
        public int MarketID
        {
            // Read-only: the market cannot change after construction.
            get { return marketID; }
        }

        // Form Load
        private void WELSAVODownloader_Load(object sender, EventArgs e)
        {
            // Everything that edits or uses a profile starts disabled.
            // profileComboBox_SelectedIndexChanged enables these controls once a profile is
            // picked.
            typeGroupBox.Enabled = false;
            fieldsGroupBox.Enabled = false;
            saveProfileButton.Enabled = false;
            downloadButton.Enabled = false;
            includeHeadersCheckBox.Enabled = false;
            browsePostDownloaderProgramButton.Enabled = false;

            // One try block covers both loops, so an exception while listing profiles also leaves
            // the three field lists empty.
            try
            {
                // Field List
                foreach (FenneDor.Data.User.Downloader.DownloaderProfile profile in WELSAVOGlobals.userDataCache.DownloaderProfileList.Values)
                {
                    profileComboBox.Items.Add(profile);
                }
                // Fields
                foreach (FieldInfo field in WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].DownloaderFields)
                {
                    // The same FieldInfo instance goes into all three combo boxes. This lets the
                    // SortByFID setters find an item by FID, and lets the grid selection handler
                    // select a grid cell's FieldInfo in fieldComboBox.
                    fieldComboBox.Items.Add(field);
                    sortByComboBox.Items.Add(field);
                    secondSortByComboBox.Items.Add(field);
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }

            // Setting Fixed checks the fixed-length radio button, which raises the CheckedChanged
            // handlers that show the width and spaces controls. A comma is the default separator
            // until a profile overrides it.
            DownloadType = DownloadType.Fixed;
            Separator = ",";
        }

        // Add field button
        private void addButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds cells in the order field, width, spaces, with both numbers cast to int;
                // SaveProfile and the selection handler read the cells back by that index and
                // type. No check stops the same field being added twice. With the designer
                // defaults, the new row is width 10 and spaces 1.
                if (fieldComboBox.SelectedItem != null)
                    fieldsDataGridView.Rows.Add(fieldComboBox.SelectedItem, (int)fieldWidthNumericUpDown.Value, (int)spacesWidthNumericUpDown.Value);
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

        // Download type
        public DownloadType DownloadType
        {
            set
            {
                // Any value other than Fixed selects the separated-by button. The two buttons
                // share typeGroupBox, so checking one unchecks the other.
                if (value == DownloadType.Fixed)
                    fixedLengthRadioButton.Checked = true;
                else
                    sepratedByRadioButton.Checked = true;
            }
            get
            {
                // Returns Variable whenever the fixed button is unchecked, including the case
                // where neither button is checked.
                if (fixedLengthRadioButton.Checked)
                    return DownloadType.Fixed;
                else
                    return DownloadType.Variable;
            }
        }
        
        // Separator text
        public string Separator
        {
            set { separatorTextBox.Text = value; }
            get { return separatorTextBox.Text; }
        }

        // Include headers
        public bool IncludeHeaders
        {
            set { includeHeadersCheckBox.Checked = value; }
            get { return includeHeadersCheckBox.Checked; }
        }

        /// <summary>
        /// Sets or retrieves Sort By field FID
        /// </summary>
        public int SortByFID
        {
            set
            {
                try
                {
                    // Linear search by FID, where the first match wins. Items are compared by FID
                    // rather than by reference, so a FieldInfo from a stored profile still selects
                    // the right entry.
                    foreach (FieldInfo fieldInfo in sortByComboBox.Items)
                    {
                        if (fieldInfo.FID == value)
                        {
                            sortByComboBox.SelectedItem = fieldInfo;
                            return;
                        }
                    }

                    // An FID with no match, such as -1, clears the selection, and the getter then
                    // reports -1 again.
                    sortByComboBox.SelectedItem = null;
                }
                catch (Exception exc)
                {
                    WELSAVOExceptions.LogToConsole(exc);
                }
            }
            get
            {
                try
                {
                    // With no selection the getter falls through and returns -1, meaning no sort
                    // field.
                    if (sortByComboBox.SelectedItem != null)
                        return ((FieldInfo)sortByComboBox.SelectedItem).FID;
                }
                catch (Exception exc)
                {
                    WELSAVOExceptions.LogToConsole(exc);
                }

                return -1;
            }
        }

        // Sort order
        public SortOrder SortOrder
        {
            set
            {
                // None is shown as Ascending, so a profile saved with None reads back as Ascending
                // after one load and save. Values other than the three listed leave the buttons
                // unchanged.
                if (value == SortOrder.Ascending || value == SortOrder.None)
                    ascRadioButton.Checked = true;
                else if (value == SortOrder.Descending)
                    descRadioButton.Checked = true;
            }
            get
            {
                if (ascRadioButton.Checked)
                    return SortOrder.Ascending;
                else if (descRadioButton.Checked)
                    return SortOrder.Descending;

                // Reached only if neither button is checked. The designer checks the ascending
                // button, so this is not the normal case.
                return SortOrder.None;
            }

        }

        /// <summary>
        /// Same lookup and -1 convention as SortByFID, applied to the second sort combo box.
        /// </summary>
        public int SortByFID2
        {
            set
            {
                try
                {
                    foreach (FieldInfo fieldInfo in secondSortByComboBox.Items)
                    {
                        if (fieldInfo.FID == value)
                        {
                            secondSortByComboBox.SelectedItem = fieldInfo;
                            return;
                        }
                    }

                    secondSortByComboBox.SelectedItem = null;
                }
                catch (Exception exc)
                {
                    WELSAVOExceptions.LogToConsole(exc);
                }
            }
            get
            {
                try
                {
                    if (secondSortByComboBox.SelectedItem != null)
                        return ((FieldInfo)secondSortByComboBox.SelectedItem).FID;
                }
                catch (Exception exc)
                {
                    WELSAVOExceptions.LogToConsole(exc);
                }

                return -1;
            }
        }

        /// <summary>
        /// Same mapping as SortOrder, for the second radio pair: None becomes Ascending on set.
        /// </summary>
        public SortOrder SortOrder2
        {
            set
            {
                if (value == SortOrder.Ascending || value == SortOrder.None)
                    asc2RadioButton.Checked = true;
                else if (value == SortOrder.Descending)
                    desc2RadioButton.Checked = true;
            }
            get
            {
                if (asc2RadioButton.Checked)
                    return SortOrder.Ascending;
                else if (desc2RadioButton.Checked)
                    return SortOrder.Descending;

                return SortOrder.None;
            }

        }

        // Download button
        private void downloadButton_Click(object sender, EventArgs e)
        {
            // Saves first because the export below reads the layout, type, separator and header
            // flag from the profile object, not from the grid. Unsaved edits are therefore both
            // stored and used.
            SaveProfile();
            try
            {
                DownloaderProfile profile = (DownloaderProfile)profileComboBox.SelectedItem;

                if (profile == null)
                    return;

                // The dialog result is not checked. A cancelled dialog leaves FileName empty, and
                // the check below then ends the click without writing anything.
                SaveFileDialog saveFileDlg = new SaveFileDialog();
                saveFileDlg.ShowDialog();
                if (saveFileDlg.FileName != null && saveFileDlg.FileName != "")
                {
                    String actualFileToSave = saveFileDlg.FileName;
                    // Both temporary files sit in the current working directory under fixed names,
                    // so two exports running at once would share them. The leftovers from a
                    // previous run are removed first so the script never reads stale output.
                    // Path.Combine, because the post-download program gets these paths as they are.
                    String tempFileIn = Path.Combine(Environment.CurrentDirectory, "fistmpin");
                    String tempFileOut = Path.Combine(Environment.CurrentDirectory, "fistmpout");

                    try
                    {
                        if (File.Exists(tempFileIn))
                            File.Delete(tempFileIn);
                        if (File.Exists(tempFileOut))
                            File.Delete(tempFileOut);
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
                    
                    // Without a post-download program, the data goes straight into the chosen file
                    // and the output temp file is never used.
                    if (PostDownloadScript == "")
                        tempFileIn = actualFileToSave;

                    // FileMode.Create truncates any existing file at that path.
                    FileStream fileStream = new FileStream(tempFileIn, FileMode.Create);
                    StreamWriter stream = new StreamWriter(fileStream);

                    // Headers
                    if (IncludeHeaders)
                    {
                        // Header cells use each field's DefaultHeaderText, in the profile's field
                        // order, which is the same order used for data cells.
                        foreach (DownloaderField downloaderField in profile.DownloaderFieldList)
                        {
                            String displayString = downloaderField.FieldInfo.DefaultHeaderText;

                            if (profile.DownloadType == DownloadType.Fixed)
                            {
                                // In fixed mode each header is cut or right-padded to exactly Size
                                // characters. With Size 5, "Symbol" becomes "Symbo" and "Bid"
                                // becomes "Bid  ".
                                if (downloaderField.Size < displayString.Length)
                                    displayString = displayString.Substring(0, downloaderField.Size);
                                else if (downloaderField.Size > displayString.Length)
                                    displayString = this.AppendSpaces(displayString, downloaderField.Size - displayString.Length);
                            }

                            stream.Write(displayString);


                            // Fixed mode adds Spaces blanks and then the separator after every
                            // field, including the last one. With Size 5, Spaces 1 and a comma,
                            // "Bid" is written as "Bid   ,". Separated mode writes only the
                            // separator after each field.
                            if (profile.DownloadType == DownloadType.Fixed)
                            {
                                stream.Write(AppendSpaces("", downloaderField.Spaces));
                                stream.Write(profile.Separator);
                            }
                            else
                            {
                                stream.Write(profile.Separator);
                            }
                        }
                        
                        stream.WriteLine();
                    }

                    // The instruments are copied into a list so that sorting reorders the copy and
                    // not the cache's dictionary.
                    List<Instrument> instrList = new List<Instrument>();

                    // Rows come from segment 1 of the market this panel was built with.
                    foreach (Instrument instr in WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[1].Instruments.Values)
                    {
                        instrList.Add(instr);
                    }

                    // Sorting happens only when a first sort field is selected. The keys are read
                    // from the controls through the properties, so they match what SaveProfile
                    // just stored.
                    if (sortByComboBox.SelectedItem != null)
                        SortInstrumentsByFID(instrList, SortByFID, SortOrder, SortByFID2, SortOrder2);

                    foreach(Instrument instr in instrList)
                    {
                        // Instrument not found...
                        if (!instr.Fields.ContainsKey(601) || instr.Fields[601] == null)
                            continue;

                        // Each data line has one cell per profile field, in the same order as the
                        // header.
                        foreach (DownloaderField downloaderField in profile.DownloaderFieldList)
                        {
                            // A null display value leaves the cell as an empty string, which fixed
                            // mode then pads to full width.
                            object field = WELSAVOGlobals.definitions.GetFieldDisplayValue(downloaderField.FieldInfo.FID, instr);

                            String displayString = "";
                            
                            if (field != null)
                            {
                                // Doubles and floats are written with exactly three decimals, for
                                // example 12.5 becomes "12.500". The formatting uses the
                                // invariant culture, so the decimal mark is always a dot.
                                if (field.GetType() == typeof(double))
                                    displayString = ((double)field).ToString("F3", CultureInfo.InvariantCulture);
                                else if (field.GetType() == typeof(float))
                                    displayString = ((float)field).ToString("F3", CultureInfo.InvariantCulture);
                                else
                                    displayString = field.ToString().Trim();
                            }

                            // Fixed mode forces every cell to exactly Size characters. Longer
                            // values are cut from the right; shorter ones are padded on one side
                            // depending on the FID.
                            if (profile.DownloadType == DownloadType.Fixed)
                            {
                                if (downloaderField.Size < displayString.Length)
                                    displayString = displayString.Substring(0, downloaderField.Size);
                                else if (downloaderField.Size > displayString.Length)
                                {
                                    // FIDs 1 to 400 are right-aligned and all others left-aligned.
                                    // With Size 8, "12.500" becomes "  12.500" here, while a text
                                    // field "ABC" becomes "ABC     ".
                                    if (downloaderField.FieldInfo.FID > 0 && downloaderField.FieldInfo.FID <= 400)//Price Type
                                        displayString = this.PrependSpaces(displayString, downloaderField.Size - displayString.Length);
                                    else
                                        displayString = this.AppendSpaces(displayString, downloaderField.Size - displayString.Length);
                                }
                            }

                            stream.Write(displayString);

                            if (profile.DownloadType == DownloadType.Fixed)
                            {
                                stream.Write(AppendSpaces("", downloaderField.Spaces));
                                stream.Write(profile.Separator);
                            }
                            else
                            {
                                stream.Write(profile.Separator);
                            }
                        }
                        
                        stream.WriteLine();
                    }

                    // Closing the writer flushes it and releases the file, which must happen
                    // before the external program opens the input path or it is copied.
                    stream.Close();
                    if (PostDownloadScript != "")
                    {
                        try
                        {
                            // The program receives the input and output paths, each in double
                            // quotes, and the UI thread blocks until it exits. If it cannot be
                            // started, only a warning is shown and the export carries on.
                            Process applyScript = Process.Start(PostDownloadScript, "\"" + tempFileIn + "\" \"" + tempFileOut + "\"");
                            applyScript.WaitForExit();
                        }
                        catch (Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);
                            MessageBox.Show("Warning: Post download program execution failed.");
                        }
                        // If the program produced an output file, that file becomes the result.
                        // Otherwise the unprocessed data is copied, so the chosen file is written
                        // either way. Both copies overwrite an existing file.
                        if (File.Exists(tempFileOut))
                            File.Copy(tempFileOut, actualFileToSave, true);
                        else
                            File.Copy(tempFileIn, actualFileToSave, true);

                        // Both temp files are deleted after the copy. A failure to delete is only
                        // logged.
                        try
                        {
                            if (File.Exists(tempFileIn))
                                File.Delete(tempFileIn);
                            if (File.Exists(tempFileOut))
                                File.Delete(tempFileOut);
                        }
                        catch (Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);
                        }
                    }
                    // Shown whenever the writing steps finished, including after the post-download
                    // warning above.
                    MessageBox.Show("Data Downloaded Successfully.");
                }
            }
            catch (Exception exc)
            {
                // Any exception while building the file ends the export here. The user sees a
                // general error message and the details go to the console log.
                WELSAVOExceptions.LogToConsole(exc);
                MessageBox.Show("There was an Error while trying to Download the Data.");
            }
        }

        // Append spaces to the end
        private string AppendSpaces(string val, int count)
        {
            // Adds count spaces, one at a time; a zero or negative count returns val unchanged.
            // AppendSpaces("Bid", 2) returns "Bid  ".
            for (int i = 0; i < count; i++)
            {
                val += " ";
            }

            return val;
        }

        // Prepend spaces to the beginning
        private string PrependSpaces(string val, int count)
        {
            // Mirror of AppendSpaces: PrependSpaces("7", 3) returns "   7", which right-aligns the
            // value in a fixed-width cell.
            for (int i = 0; i < count; i++)
            {
                val = " " + val;
            }

            return val;
        }

        // Delete Button
        private void deleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid's trailing new-row placeholder cannot be removed, so only a committed
                // selected row is deleted.
                if (fieldsDataGridView.SelectedRows.Count != 0 && fieldsDataGridView.SelectedRows[0].IsNewRow == false)
                {
                    fieldsDataGridView.Rows.Remove(fieldsDataGridView.SelectedRows[0]);
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

        // Update button
        private void updateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Overwrites all three cells of the selected row with the current field, width and
                // spaces controls, keeping the same types that addButton_Click stores.
                if (fieldsDataGridView.SelectedRows.Count != 0 && fieldsDataGridView.SelectedRows[0].IsNewRow == false
                    && fieldComboBox.SelectedItem != null)
                {
                    fieldsDataGridView.SelectedRows[0].Cells[0].Value = fieldComboBox.SelectedItem;
                    fieldsDataGridView.SelectedRows[0].Cells[1].Value = (int)fieldWidthNumericUpDown.Value;
                    fieldsDataGridView.SelectedRows[0].Cells[2].Value = (int)spacesWidthNumericUpDown.Value;
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

        // Save Profile button
        private void saveProfileButton_Click(object sender, EventArgs e)
        {
            // The success message appears even when no profile is selected or when SaveProfile
            // logged an error.
            SaveProfile();
            MessageBox.Show("Downloader profile Saved Successfully.");
        }

        private void SaveProfile()
        {
            try
            {
                if (profileComboBox.SelectedItem != null)
                {
                    DownloaderProfile profile = (DownloaderProfile)profileComboBox.SelectedItem;
                    // The field list is rebuilt from scratch in grid order, which is why moving
                    // rows up or down changes the order of columns in the export.
                    profile.DownloaderFieldList.Clear();

                    for (int i = 0; i < fieldsDataGridView.Rows.Count; i++)
                    {
                        if (fieldsDataGridView.Rows[i].IsNewRow == true)
                            continue;

                        FieldInfo newfieldInfo = (FieldInfo)fieldsDataGridView.Rows[i].Cells[0].Value;
                        // The casts rely on each row storing a FieldInfo and two ints. Any row
                        // failing a cast throws and is caught below, which skips the remaining
                        // rows and all the settings after the loop.
                        int size = (int)fieldsDataGridView.Rows[i].Cells[1].Value;
                        int spaces = (int)fieldsDataGridView.Rows[i].Cells[2].Value;

                        profile.DownloaderFieldList.Add(new DownloaderField(newfieldInfo, size, spaces));
                    }

                    // Each setting is read through its property, so every value reflects the
                    // current state of the controls.
                    profile.DownloadType = DownloadType;
                    profile.Separator = Separator;
                    profile.IncludeHeaders = IncludeHeaders;
                    profile.SortByFID = SortByFID;
                    profile.SortOrder = SortOrder;
                    profile.SortByFID2 = SortByFID2;
                    profile.SortOrder2 = SortOrder2;
                    profile.PostDownloadScript = PostDownloadScript;
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

        // Post download script/program
        public string PostDownloadScript
        {
            set { postDownloadProgramTextBox.Text = value; }
            get { return postDownloadProgramTextBox.Text; }
        }

        // Profile Selection changed
        private void profileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables the profile controls on the first real selection. Nothing in this handler
            // disables them again.
            if (profileComboBox.SelectedIndex != -1)
            {
                typeGroupBox.Enabled = true;
                fieldsGroupBox.Enabled = true;
                saveProfileButton.Enabled = true;
                downloadButton.Enabled = true;
                includeHeadersCheckBox.Enabled = true;
                browsePostDownloaderProgramButton.Enabled = true;
            }
            try
            {
                // Clearing first stops rows from the previous profile mixing with the new one.
                fieldsDataGridView.Rows.Clear();
                if (profileComboBox.SelectedItem != null)
                {
                    DownloaderProfile profile = (DownloaderProfile)profileComboBox.SelectedItem;

                    foreach (DownloaderField downloaderField in profile.DownloaderFieldList)
                    {
                        // Each stored field is replaced by the definitions' FieldInfo for its FID
                        // in this market. An FID that is missing there throws and is caught, which
                        // leaves the remaining rows and all settings below unloaded.
                        fieldsDataGridView.Rows.Add(WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[downloaderField.FieldInfo.FID], downloaderField.Size, downloaderField.Spaces);
                    }
                    // Setting the type raises the radio handlers, which show or hide the width and
                    // spaces columns of the rows just added.
                    DownloadType = profile.DownloadType;
                    Separator = profile.Separator;
                    IncludeHeaders = profile.IncludeHeaders;
                    // An FID not present in the sort list clears the combo box, so the profile's
                    // sort choice is lost on the next save.
                    SortByFID = profile.SortByFID;
                    SortOrder = profile.SortOrder;
                    SortByFID2 = profile.SortByFID2;
                    SortOrder2 = profile.SortOrder2;
                    PostDownloadScript = profile.PostDownloadScript;
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

        // Close Button
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Disposes the hosting parent control, and with it this control as one of its
            // children.
            this.Parent.Dispose();
        }

        // Fixed Length change
        private void fixedLengthRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Columns 1 and 2 are Width and Spaces. This handler and the separated-by handler both
            // run when the type switches, and both leave the same visibility.
            if (fixedLengthRadioButton.Checked)
            {
                fieldWidthNumericUpDown.Visible = true;
                fieldWidthLabel.Visible = true;
                spacesWidthNumericUpDown.Visible = true;
                spacesWidthLabel.Visible = true;
                fieldsDataGridView.Columns[1].Visible = true;
                fieldsDataGridView.Columns[2].Visible = true;
            }
            else
            {
                fieldWidthNumericUpDown.Visible = false;
                fieldWidthLabel.Visible = false;
                spacesWidthNumericUpDown.Visible = false;
                spacesWidthLabel.Visible = false;
                fieldsDataGridView.Columns[1].Visible = false;
                fieldsDataGridView.Columns[2].Visible = false;
            }
        }

        // Seperated by change
        private void sepratedByRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the fixed-length handler, keyed on the other radio button of the pair.
            if (sepratedByRadioButton.Checked)
            {
                fieldWidthNumericUpDown.Visible = false;
                fieldWidthLabel.Visible = false;
                spacesWidthNumericUpDown.Visible = false;
                spacesWidthLabel.Visible = false;
                fieldsDataGridView.Columns[1].Visible = false;
                fieldsDataGridView.Columns[2].Visible = false;
            }
            else
            {
                fieldWidthNumericUpDown.Visible = true;
                fieldWidthLabel.Visible = true;
                spacesWidthNumericUpDown.Visible = true;
                spacesWidthLabel.Visible = true;
                fieldsDataGridView.Columns[1].Visible = true;
                fieldsDataGridView.Columns[2].Visible = true;
            }
        }

        // Fields Data Grid View
        private void fieldsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        // Selection changed in the field data grid
        private void fieldsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Mono selects a row added with Rows.Add(values) before it sets the values.
            if (fieldsDataGridView.SelectedRows.Count > 0 && fieldsDataGridView.SelectedRows[0].IsNewRow == false && fieldsDataGridView.SelectedRows[0].Cells[1].Value != null)
            {
                // Selects the grid's FieldInfo in the combo box. Because Load put the same
                // instances in the combo box, the reference matches.
                fieldComboBox.SelectedItem = fieldsDataGridView.SelectedRows[0].Cells[0].Value;
                // The designer sets no bounds, so these up-down controls keep their default range
                // of 0 to 100. A stored width outside that range throws here.
                fieldWidthNumericUpDown.Value = (int)fieldsDataGridView.SelectedRows[0].Cells[1].Value;
                spacesWidthNumericUpDown.Value = (int)fieldsDataGridView.SelectedRows[0].Cells[2].Value;
            }
        }
        //Sort List
        private void SortInstrumentsByFID(List<Instrument> instrList, int fid, SortOrder so, int fid2, SortOrder so2)
        {
            try
            {
                // Compare reads these fields instead of parameters, so they must be set before
                // Sort runs. If a comparison throws, the exception is logged and the export
                // continues with the list in whatever order Sort left it.
                sortOrder = so;
                sortByFID = fid;
                sortOrder2 = so2;
                sortByFID2 = fid2;
                instrList.Sort(this);
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

        // IComparer Implementation
        public int Compare(Instrument x, Instrument y)
        {
            // With no sort field, every pair compares equal. List.Sort is not stable, so even then
            // the cache order is not guaranteed to survive.
            if (sortByFID == -1)
                return 0;

            // Comparer.DefaultInvariant compares the two raw field values through IComparable and
            // treats null as smaller than any value. Values that cannot be compared with each
            // other throw.
            int result = Comparer.DefaultInvariant.Compare(WELSAVOGlobals.definitions.GetFieldValue(sortByFID, x), WELSAVOGlobals.definitions.GetFieldValue(sortByFID, y));

            // Flipping the sign reverses the order. For values 5 and 3 the result is positive, and
            // after negation 5 sorts before 3.
            if (sortOrder == SortOrder.Descending)
                result *= -1;

            // The second field only breaks ties. For example, two instruments with equal
            // first-field values are then ordered by the second field, in its own direction.
            if (result == 0 && SortByFID2 != -1)
            {
                result = Comparer.DefaultInvariant.Compare(WELSAVOGlobals.definitions.GetFieldValue(sortByFID2, x), WELSAVOGlobals.definitions.GetFieldValue(sortByFID2, y));

                if (sortOrder2 == SortOrder.Descending)
                    result *= -1;

            }
            return result;
        }

        // Move fields up
        private void moveItemUpButton_Click(object sender, EventArgs e)
        {
            // With MultiSelect off, the count is 0 or 1, so a single selected row is the only case
            // that moves anything.
            if (fieldsDataGridView.SelectedRows.Count != 1) //Assuming multiselect is disabled
                return;
            MoveUp(fieldsDataGridView.SelectedRows[0].Index);

        }

        // Move fields down
        private void moveItemDown_Click(object sender, EventArgs e)
        {
            if (fieldsDataGridView.SelectedRows.Count != 1) //Assuming multiselect is disabled
                return;
            MoveDown(fieldsDataGridView.SelectedRows[0].Index);
        }

        private void MoveUp(int index)
        {
            try
            {
                // Removes the lower row first so the second RemoveAt index is still valid, then
                // inserts both rows swapped. For index 2, rows 1 and 2 trade places and the moved
                // row is selected again at index 1, so repeated clicks keep moving it up.
                if (index > 0)
                {
                    DataGridViewRow first = fieldsDataGridView.Rows[index];
                    DataGridViewRow second = fieldsDataGridView.Rows[index - 1];
                    fieldsDataGridView.Rows.RemoveAt(index);
                    fieldsDataGridView.Rows.RemoveAt(index - 1);
                    fieldsDataGridView.Rows.Insert(index - 1, first);
                    fieldsDataGridView.Rows.Insert(index, second);
                    first.Selected = true;
                }
            }
            catch (Exception) { }

        }
        private void MoveDown(int index)
        {
            try
            {
                // The bound keeps index + 1 within the grid. For index 1, rows 1 and 2 trade
                // places.
                if (index < fieldsDataGridView.Rows.Count - 1)
                {
                    DataGridViewRow first = fieldsDataGridView.Rows[index + 1];
                    DataGridViewRow second = fieldsDataGridView.Rows[index];
                    fieldsDataGridView.Rows.RemoveAt(index + 1);
                    fieldsDataGridView.Rows.RemoveAt(index);
                    fieldsDataGridView.Rows.Insert(index, first);
                    fieldsDataGridView.Rows.Insert(index + 1, second);
                    // second is the row that was selected, now at index + 1, so repeated clicks
                    // keep moving the same row down.
                    second.Selected = true;
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
            
        }

        private void browsePostDownloaderProgramButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog opens on the current path. Its result is not checked, so the text box
                // takes whatever FileName holds when the dialog closes.
                OpenFileDialog openFileDlg = new OpenFileDialog();
                openFileDlg.FileName = postDownloadProgramTextBox.Text;
                openFileDlg.ShowDialog();
                if (openFileDlg.FileName != null)
                    postDownloadProgramTextBox.Text = openFileDlg.FileName;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }


    }
}
