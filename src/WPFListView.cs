using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;


namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// List view that sorts through the default collection view when a GridView column header is
    /// clicked.
    /// </summary>
    public class WPFListView : WPFListViewBase
    {
        #region Member Variables
        private bool m_bRegisterDone = false;
        private GridViewColumnHeader m_lastHeaderClicked = null;
        private ListSortDirection m_lastSortDirection = ListSortDirection.Ascending;
	       private List<string> m_listSortFields = null;
        #endregion // Member Variables

        public WPFListView() : base()
        {
            Loaded += new RoutedEventHandler(OnLoaded);
            LayoutUpdated += new EventHandler(WPFListView_LayoutUpdated);
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();

            if (View as GridView != null)
            {
                (View as GridView).AllowsColumnReorder = allowColumnReorder();
            }
        }

        protected virtual bool allowColumnReorder()
        {
            return false;
        }

        /// <summary>
        /// LayoutUpdated fires after every layout pass; the header search repeats until one
        /// registration succeeds, and the handler is never removed.
        /// </summary>
        private void WPFListView_LayoutUpdated(object sender, EventArgs e)
        {
            if (m_bRegisterDone == false)
            {
                RegisterListHeaderEvents(this);
            }
        }

        //Find the header for the column that user want to sort
        private GridViewColumn FindParentColumn(DependencyObject element)
        {
            while (element != null)
            {
                if (element is GridViewColumnHeader)
                {
                    return ((GridViewColumnHeader)element).Column;
                }

                // Use VisualTreeHelper to get parent from a Visual
                element = VisualTreeHelper.GetParent(element);
            }

            // Return null if we don't find the column header
            return null;
        }

        //Register the heander events, will do it until the child is thumb
        private void RegisterListHeaderEvents(DependencyObject start)
        {
            // Iterate children
            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(start); i < count; i++)
            {
                // Get child
                var curElem = VisualTreeHelper.GetChild(start, i) as Visual;
                
                // Move down one level in tree
                if (curElem is Thumb)
                {
                    GridViewColumn column = FindParentColumn(curElem);
                    if (column == null)
                        continue;

                    // Set once any column is found, so headers created after this pass are never
                    // hooked.
                    m_bRegisterDone = true;

                    // Register hander
                    if (column.Header is GridViewColumnHeader)
                    {
                        (column.Header as
                      GridViewColumnHeader).Click += new RoutedEventHandler(GridViewColumnHeader_Click);
                    }
                }
                // Start recursion
                RegisterListHeaderEvents(curElem);
            }
        }

        //Called when a user has click the header
        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked =
              e.OriginalSource as GridViewColumnHeader;

            // Return if the user has not clicked on a column header
            if (headerClicked == null
              || headerClicked.Role == GridViewColumnHeaderRole.Padding)
                return;

            ListSortDirection direction;

            // Clicking the same header flips the direction; a different header always starts
            // ascending.
            if (headerClicked != m_lastHeaderClicked)
            {
                // A new column was clicked, so sort ascending
                direction = ListSortDirection.Ascending;
            }
            else
            {
                // The same column was clicked, so sort
                // depending on the current sort direction
                direction = (m_lastSortDirection == ListSortDirection.Ascending) ?
                  ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            // Get the field to which we are going to sort
            string sortField = GetSortFieldName(headerClicked.Column);
            if (sortField == null)
                // Exit if this column has not been marked as sortable
                return;

            // Sort
            if (!Sort(sortField, direction))
                // Exit if we couldn't sort
                return;

            ApplySortGraphics(headerClicked, direction);
        }

        private void ApplySortGraphics(GridViewColumnHeader headerClicked, ListSortDirection direction)
        {
            // Update appearance of column headers
            headerClicked.SetResourceReference(Control.StyleProperty,
              direction == ListSortDirection.Ascending ?
              "Style_GridViewColumnHeader_SortUp" :
              "Style_GridViewColumnHeader_SortDown");
        
            // The previously sorted header returns to the plain style.
            if (m_lastHeaderClicked != null &&
              m_lastHeaderClicked != headerClicked)
            {
                m_lastHeaderClicked.SetResourceReference(Control.StyleProperty,
                  "Style_GridViewColumnHeader");
            }

            // Save last sorted column and sort-order
            m_lastHeaderClicked = headerClicked;
            m_lastSortDirection = direction;

        }

        /// <summary>
        /// Replaces any previous sort with a single field and direction.
        /// </summary>
        private bool Sort(string sortBy, ListSortDirection direction)
        {
            // Get a view so that we can sort the list
            ICollectionView view = CollectionViewSource.GetDefaultView(ItemsSource);
            // The default view is null when ItemsSource is null.
            if (view == null)
            {
                // The list has no view assigned to it
                // Happens when ItemsSource is empty
                return false;
            }

            // Replace the current sort with the new field and direction
            view.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            view.SortDescriptions.Add(sd);
            view.Refresh();        
            return true;
        }

        //Let the app set the fields to be sorted per column
        public void SetSortFieldsForColumns(List<string> sortFields)
        {
            m_listSortFields = sortFields;
        }

        private int ColumnIDByColumn(GridViewColumn gwc)
        {
            GridView gridView = View as GridView;
            if (gridView == null)
                return -1;

            for (int i = 0; i < gridView.Columns.Count; i++ )
            {
                if (gridView.Columns[i] == gwc)
                    return i;

            }

            return -1;
        }

        private string GetSortFieldName(GridViewColumn gwc)
        {
            if (m_listSortFields == null)
                return null;

            int ID = ColumnIDByColumn(gwc);
            if (ID == -1)
                return null;

            if (m_listSortFields.Count <= ID)
                return null;

            return m_listSortFields[ID];
        }

        //set from where to start to sort
        public bool SetStartingSort(int column, string direction)
        {
            if (column < 0 || direction == null)
                return false;

            if( m_listSortFields == null )
                return false;

            GridView gridView = View as GridView;
            if( gridView == null)
                return false;

            // Only an exact, case-sensitive "Ascending" sorts ascending; any other string sorts
            // descending. This matches the text returned by GetLastSortDirection.
            ListSortDirection ldir = direction.Equals(ListSortDirection.Ascending.ToString()) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            if( gridView.Columns.Count <= column )
                return false;

            string sortField = GetSortFieldName(gridView.Columns[column]);
            if( sortField == null)
                return false;

            GridViewColumnHeader headerClicked = gridView.Columns[column].Header as GridViewColumnHeader;
            // When the header is not a GridViewColumnHeader nothing is sorted, yet the method
            // still returns true.
            if (headerClicked != null)
            {
                if (!Sort(sortField, ldir))
                    return false;

                ApplySortGraphics(headerClicked, ldir);
            }

            return true;
        }

        //to get  sorting order
        public int GetLastSortField()
        {
            // -1 until a header has been sorted.
            if (m_lastHeaderClicked == null)
                return -1;

            return ColumnIDByColumn(m_lastHeaderClicked.Column);
        }

        public string GetLastSortDirection()
        {
            return m_lastSortDirection.ToString();
        }
    }//class
}//namespace
