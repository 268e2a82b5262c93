/*
 * A split container that hosts one worksheet base panel in each half, each panel holding a child
 * control, so splits can nest. One public constructor builds two new base panels and then sets the
 * given child controls into them; the other places two existing base panels and docks the
 * container to fill its parent. DeleteChildPanel collapses the split: it lifts the child of the
 * other half into this container's parent base panel and then disposes the container.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// A view that can either contain two WELSAVOWorksheetViews or other WELSAVOWorksheetSplitViews.
    /// </summary>
    public class WELSAVOWorksheetSplitViewContainer : SplitContainer, IFISWorksheetViewContainer
    {
        /// <summary>
        /// Designer container created in InitializeComponent and disposed in Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WELSAVOWorksheetBasePanel worksheetBasePanel1;
        private WELSAVOWorksheetBasePanel worksheetBasePanel2;

        #region Implementation of IFISWorksheetViewContainer

        #region Properties

        /// <summary>
        /// Reads and writes pass through to the base panel in Panel1; the setter hands the value to
        /// that panel's SetChildControlDisposeOld.
        /// </summary>
        public Control ChildControl1
        {
            get
            {
                return worksheetBasePanel1.ChildControl;
            }
            set
            {
                worksheetBasePanel1.SetChildControlDisposeOld(value);
            }
        }

        public Control ChildControl2
        {
            get
            {
                return worksheetBasePanel2.ChildControl;
            }
            set
            {
                if (value != null && value.GetType() != typeof(WELSAVOWorksheetViewContainer)
                    && value.GetType() != typeof(WELSAVOWorksheetSplitViewContainer))
                    new ArgumentException("Illegal ChildControl: Allowed types are: WELSAVOWorksheetView and WELSAVOWorksheetSplitView");
                worksheetBasePanel2.SetChildControlDisposeOld(value);
            }
        }

        public WELSAVOWorksheetBasePanel WorksheetBasePanel1
        {
            get
            {
                return worksheetBasePanel1;
            }
        }

        public WELSAVOWorksheetBasePanel WorksheetBasePanel2
        {
            get
            {
                return worksheetBasePanel2;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Removing one half keeps the other: the surviving child is detached, moved into the
        /// parent, and this container is disposed along with whatever remains inside it. The parent
        /// must be a WELSAVOWorksheetBasePanel or the cast throws InvalidCastException before any
        /// disposal; a panel that is neither half skips the move but still disposes the container.
        /// </summary>
        public void DeleteChildPanel(SplitterPanel panel)
        {
            if (panel == Panel1)
            {
                Control child = ChildControl2;
                if(child != null)
                {
                    // Detaching first takes the child out of its base panel's Controls, so the
                    // disposal below does not dispose it too.
                    child.Parent = null;
                    ((WELSAVOWorksheetBasePanel)this.Parent).SetChildControl(child);
                }
            }
            else if (panel == Panel2)
            {
                Control child = ChildControl1;
                if (child != null)
                {
                    child.Parent = null;
                    ((WELSAVOWorksheetBasePanel)this.Parent).SetChildControl(child);
                }
            }
            // After this the container must not be used again.
            base.Dispose();
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The protected constructor runs first and creates fresh base panels; unlike the other
        /// public constructor, Dock is not set here.
        /// </summary>
        public WELSAVOWorksheetSplitViewContainer(Control child1, Control child2, Orientation orientation)
            : this(orientation)
        {
           ChildControl1 = child1;
            ChildControl2 = child2;
        }

        /// <summary>
        /// Uses the given base panels as they are, so whatever children they already hold stay in
        /// place.
        /// </summary>
        public WELSAVOWorksheetSplitViewContainer(WELSAVOWorksheetBasePanel basePanel1, WELSAVOWorksheetBasePanel basePanel2, Orientation orientation)
        {
            InitializeComponent(); 
            Orientation = orientation;
            // Same layout settings as the protected constructor: a 2-pixel splitter and a 3D
            // border.
            SplitterWidth = 2;
            BorderStyle = BorderStyle.Fixed3D;

            worksheetBasePanel1 = basePanel1;
            Panel1.Controls.Add(worksheetBasePanel1);
            worksheetBasePanel2 = basePanel2;
            Panel2.Controls.Add(worksheetBasePanel2);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Protected, so it is reached through subclasses or the child-control constructor, and
        /// starts from two empty base panels.
        /// </summary>
        protected WELSAVOWorksheetSplitViewContainer(Orientation orientation)
        {
            InitializeComponent();
            Orientation = orientation;
            SplitterWidth = 2;
            BorderStyle = BorderStyle.Fixed3D;

            worksheetBasePanel1 = new WELSAVOWorksheetBasePanel();
            Panel1.Controls.Add(worksheetBasePanel1);
            worksheetBasePanel2 = new WELSAVOWorksheetBasePanel();
            Panel2.Controls.Add(worksheetBasePanel2);
        }
        #endregion

        #region Component designer generated

        /// <summary>
        /// Disposes the designer components only on explicit disposal, then lets SplitContainer
        /// dispose its panels and their controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
    }
}
