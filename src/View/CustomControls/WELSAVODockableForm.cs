/*
 * A dockable window that hosts one control filling its whole area. The persist string, chosen from
 * the hosted control's exact type, is what GetPersistString returns to the docking library when it
 * saves the layout; any unlisted type is saved as Unknown. Key presses on the hosted control and
 * on the window itself go to one shared handler that writes to the console.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FenneDor.View.CustomControls
{
    public class WELSAVODockableForm : DockContent
    {
        #region Members
        private Control childControl;
        /// <summary>
        /// Stays Unknown when the child's type matches none of the checks in the constructor.
        /// </summary>
        private string persistString = "Unknown";
        #endregion

        #region Constructors
        public WELSAVODockableForm(Control childControl)
        {
            InitializeComponent();
            ChildControl = childControl;

            // GetType() == typeof compares exact types, so a subclass of a listed control falls
            // through and keeps Unknown.
            if (childControl.GetType() == typeof(WELSAVOMarketFeaturesExplorer))
            {
                persistString = "WELSAVOMarketFeaturesExplorer";
            }
            else if (childControl.GetType() == typeof(WELSAVOSymbolsExplorer))
            {
                persistString = "WELSAVOSymbolsExplorer";
            }
            else if (childControl.GetType() == typeof(WELSAVOAlertsSummary))
            {
                persistString = "WELSAVOAlertsSummary";
            }
            else if (childControl.GetType() == typeof(FISBCFStatusView))
            {
                persistString = "FISBCFStatusView";
            }
            else if (childControl.GetType() == typeof(FenneDor.View.CustomControls.Dock.DockViews.WELSAVONewsExplorer))
            {
                persistString = "WELSAVONewsExplorer";
            }
            else if (childControl.GetType() == typeof(WELSAVOFavoritesExplorer))
            {
                persistString = "WELSAVOFavoritesExplorer";
            }
            else if (childControl.GetType() == typeof(WELSAVOWorksheetBasePanel))
            {
                persistString = "WELSAVOWorksheetBasePanel";
            }

            childControl.KeyDown += new KeyEventHandler(childControl_KeyDown);
            this.KeyDown += new KeyEventHandler(childControl_KeyDown);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting a new child removes and disposes the previous one, so the form owns any control
        /// given to it. Setting null leaves the window empty.
        /// </summary>
        public Control ChildControl
        {
            get
            {
                return childControl;
            }
            set
            {
                if (childControl != null)
                {
                    this.Controls.Remove(childControl);
                    childControl.Dispose();
                }
                childControl = value;
                if (childControl != null)
                {
                    childControl.Dock = DockStyle.Fill;
                    this.Controls.Add(childControl);
                }
            }
        }
        #endregion

        #region Overrides
        protected override string GetPersistString()
        {
            return persistString;
        }
        #endregion

        #region Event Handlers
        private void childControl_KeyDown(object sender, KeyEventArgs e)
        {
            Console.WriteLine("KeyDown");
            if (e.KeyCode == Keys.Escape)
            {
                Console.WriteLine("Escape");
            }
        }

        private void WELSAVODockableForm_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The child sits in Controls, so the base Dispose disposes it. This override adds only the
        /// designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WELSAVODockableForm
            // 
            this.ClientSize = new System.Drawing.Size(516, 340);
            this.Name = "WELSAVODockableForm";
            this.Load += new System.EventHandler(this.WELSAVODockableForm_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
