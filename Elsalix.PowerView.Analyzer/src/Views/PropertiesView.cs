/*
 * Shows the globalized properties of one data node in a PropertyGrid. The grid comes either from
 * GetDefaultGuiControl, which creates one, or from a direct call to SetSupportedGuiControl, and
 * both paths hook the grid's two events. Update sets or clears the selected object, ContainsData
 * reports whether one is set, and Dispose unhooks the events and drops the grid. Every record and
 * every data type is accepted.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Log = Elsalix.PowerView.Common.Log;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class PropertiesView : SingleView
    {
        private PropertyGrid propertyGrid;

        public override Control Control
        {
            get { return this.propertyGrid; }
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return true;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return true;
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // A direct cast, so a control of another type throws InvalidCastException; a null
            // control passes, and AttachHandlers then does nothing.
            this.propertyGrid = (PropertyGrid)control;
            this.AttachHandlers();
        }

        private void AttachHandlers()
        {
            if (this.propertyGrid != null)
            {
                this.propertyGrid.PropertyValueChanged += this.propertyGrid_PropertyValueChanged;
                this.propertyGrid.SelectedObjectsChanged += this.propertyGrid_SelectedObjectsChanged;
            }
        }

        private void DetachHandlers()
        {
            if (this.propertyGrid != null)
            {
                this.propertyGrid.PropertyValueChanged -= this.propertyGrid_PropertyValueChanged;
                this.propertyGrid.SelectedObjectsChanged -= this.propertyGrid_SelectedObjectsChanged;
            }
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Log.DebugWriteLine(this, "propertyGrid_PropertyValueChanged");
            // Assigning the selected object to itself makes the grid re-read all of its properties
            // after an edit, so values that depend on the edited one are shown anew.
            this.propertyGrid.SelectedObject = this.propertyGrid.SelectedObject;
        }

        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            Log.DebugWriteLine(this, "propertyGrid_SelectedObjectsChanged");
            // Reassigns SelectedObject after the selection changes. The handler is unhooked
            // during that assignment so it does not run again.
            this.propertyGrid.SelectedObjectsChanged -= this.propertyGrid_SelectedObjectsChanged;
            try
            {
                this.propertyGrid.SelectedObject = this.propertyGrid.SelectedObject;
            }
            finally
            {
                this.propertyGrid.SelectedObjectsChanged += this.propertyGrid_SelectedObjectsChanged;
            }
        }

        protected override void InitInternal()
        {
        }

        public override void Update(IDataNodeView dataNode)
        {
            // A null node clears the grid, which also makes ContainsData return false.
            if (dataNode != null)
                this.propertyGrid.SelectedObject = dataNode.GlobalizedProperties;
            else
                this.propertyGrid.SelectedObject = null;
        }

        public override bool ContainsData
        {
            get { return this.propertyGrid.SelectedObject != null; }
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the grid is set to null, because DetachHandlers does
            // nothing once propertyGrid is null.
            this.DetachHandlers();

            if (this.propertyGrid != null)
            {
                this.propertyGrid.SelectedObject = null;
                this.propertyGrid = null;
            }

            base.Dispose(disposing);
        }

        public override Control GetDefaultGuiControl()
        {
            PropertyGrid propertyGrid = new PropertyGrid();
            this.SetSupportedGuiControl(propertyGrid);
            return propertyGrid;
        }

        public override string Text
        {
            get { return Localization.GetString("ViewNameProperties"); }
        }

        public override string Name
        {
            // Uses the same key as Text, but through the invariant lookup, so the name does not
            // change with the UI language.
            get { return Localization.GetInvariantString("ViewNameProperties"); }
        }

        public override int SortOrder
        {
            get { return 1000; }
        }

        public override int FocusPriority
        {
            get { return 1000; }
        }
    }
}
