/*
 * Fills a list box and a table with the files in the program's folder, and ties typed numbers and
 * a click to the progress and state controls. As drag-and-drop owner of the list, it offers the
 * selected paths for dragging and inserts dropped paths into the collection the list shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelsaTra.GarmeRix.Example
{
    /// <summary>
    /// One window with each control of the library; it is also the drag-and-drop owner of its
    /// file list.
    /// </summary>
    public partial class MainWindow : Window, IDragDropPlaylist
    {
        private readonly ObservableCollection<string> paths;
        /// <summary>
        /// Read by getDraggedFiles as the paths to drag out.
        /// </summary>
        private readonly ObservableCollection<string> selectedPaths = new ObservableCollection<string>();

        public MainWindow()
        {
            InitializeComponent();

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            paths = new ObservableCollection<string>(Directory.GetFiles(folder));
            files.ItemsSource = paths;
            ListBoxHelper.SetSelectedItems(files, selectedPaths);
            ListBoxHelper.SetFirstVisibleItem(files, paths[0]);
            files.SetIDragDropPlaylist(this);

            table.ItemsSource = new DirectoryInfo(folder).GetFiles();
            table.SetSortFieldsForColumns(new List<string> { "Name", "Length" });
            table.SetStartingSort(0, "Ascending");

            bar.BrushesDictionary = new BrushesDictionary { { 0, Brushes.LightGray }, { 1, Brushes.SteelBlue } };
        }

        private void OnNumberChanged(object sender, TextChangedEventArgs e)
        {
            int value;
            // Text that is not a whole number leaves the bar and the icon unchanged.
            if (!int.TryParse(number.Text, out value))
                return;

            bar.Value = value;
            bar.Content = number.Text;
            icon.StateAsPercentage = value;
        }

        private void OnFourStateClick(object sender, RoutedEventArgs e)
        {
            // Cycles through states 0 to 3, so 3 wraps back to 0.
            fourState.State = (fourState.State + 1) % 4;
        }

        #region IDragDropPlaylist

        public string[] getDraggedFiles()
        {
            // An empty selection returns null, which tells the list box there is nothing to drag.
            return selectedPaths.Count == 0 ? null : selectedPaths.ToArray();
        }

        public DragDropPlaylistType isDropEnabled()
        {
            return DragDropPlaylistType.InsertDrop;
        }

        /// <summary>
        /// A dropIndex of -1 inserts at the end.
        /// </summary>
        public void doFilesDropOnListBox(string[] files, int dropIndex)
        {
            // A dropIndex of -1 becomes paths.Count, which appends.
            int index = dropIndex < 0 ? paths.Count : dropIndex;
            foreach (string file in files)
            {
                // Incrementing keeps the dropped files in order, so dropping [a, b] at 2 puts a at
                // 2 and b at 3.
                paths.Insert(index++, file);
            }
        }

        public void doSearchLinksDropOnListBox(byte[] data, int dropIndex)
        {
            // Decodes the whole payload as UTF-8 and inserts it as one entry.
            doFilesDropOnListBox(new[] { Encoding.UTF8.GetString(data) }, dropIndex);
        }

        #endregion
    }
}
