/*
 * User control whose Convert button passes InstrumentConverter.ConvertInstruments an argument pair
 * chosen by the checked radio button and then reports completion; Cancel disposes the hosting
 * parent.
 */
using System;
using System.Windows.Forms;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Dialog content that converts instruments between the score and BTS boards
    /// </summary>
    public partial class WELSAVOInstrumentConverter : UserControl
    {
        public WELSAVOInstrumentConverter()
        {
            InitializeComponent();
        }

        private void convertButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (scoreToBtsRadioButton.Checked)
                {
                    // The two branches pass the same numbers in opposite order; with neither
                    // button checked no conversion runs, yet the message still appears.
                    InstrumentConverter.ConvertInstruments(101, 1);
                }
                else if (btsToScoreRadioButton.Checked)
                {
                    InstrumentConverter.ConvertInstruments(1, 101);
                }
                MessageBox.Show("Conversion Finished!");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a parent this throws, and the error is only logged.
                this.Parent.Dispose();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
