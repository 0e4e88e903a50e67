/*
 * List box that starts file drags from its items and accepts dropped files or links, marking where
 * they will land. A press on an item arms a drag; moving past the system drag distance asks the
 * IDragDropPlaylist for file paths and starts a copy drag. When a drag is over the list, the same
 * manager's isDropEnabled decides the mode: NoDrop shows no drop effect, GeneralDrop covers the
 * list with a brush adorner and uses index -1, and any other type shows a drop-preview adorner
 * with a computed insertion index. On drop, paths or link bytes go back to the manager together
 * with dropIndex, which is shared across the events of one drag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Linq;
using BelsaTra.Utils;
using System.Windows.Controls.Primitives;
using System.IO;

namespace BelsaTra.GarmeRix
{
    public class WPFDragDropListBox : WPFListBox
    {
        /// <summary>
        /// Supplies dragged files and receives drops; while it is null, no drag starts, drags over
        /// the list show no drop effect and drops are not passed on.
        /// </summary>
        protected IDragDropPlaylist DragDropPlaylistManager;
        /// <summary>
        /// dragInited is set only by a press on an item and is cleared on release or once a drag
        /// starts; startDragPoint is that press position relative to the list.
        /// </summary>
        protected bool dragInited;
        protected Point startDragPoint;

        private DropPreviewAdorner adorner;
        private Adorner generalAdorner;

        #region ListBoxItem
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WPFDragDropListBoxItem();
        }
        #endregion

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            PreviewMouseMove += OnPreviewMouseMove;
            PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;

            AllowDrop = true;
            DragEnter += listBox_DragEnter;
            DragOver += listBox_DragOver;
            DragLeave += listBox_DragLeave;
            Drop += listBox_Drop;
        }

        #region DragDrop Player-Player List2List
        #region Interface
        public void SetIDragDropPlaylist(IDragDropPlaylist DragDropPlaylist)
        {
            DragDropPlaylistManager = DragDropPlaylist;
        }
        #endregion

        private WPFDragDropListBoxItem getListboxItem(RoutedEventArgs e)
        {
            return GUIUtils.FindVisualAncestorByType<WPFDragDropListBoxItem>(e.OriginalSource as DependencyObject);
        }

        /// <summary>
        /// Climbs the visual tree to the nearest Control and returns true only if that control is
        /// an item container, so a press on a button or other control inside an item template does
        /// not count.
        /// </summary>
        private bool EventWasOnItem(RoutedEventArgs e)
        {
            DependencyObject parent = (DependencyObject)e.OriginalSource;

            while (parent != null && !(parent is Control)) { parent = VisualTreeHelper.GetParent(parent); }
            if (parent is WPFDragDropListBoxItem) return true;

            return false;
        }

        #region Drag

        /// <summary>
        /// DoDragDrop runs until the drag ends; a null file list from the manager means there is
        /// nothing to drag.
        /// </summary>
        protected void doDrag(object sender, MouseEventArgs e)
        {
            string[] files = null;
            if (DragDropPlaylistManager != null)
            {
                files = DragDropPlaylistManager.getDraggedFiles();
            }

            if (files == null) return;

            DataObject dragData = new DataObject();
            dragData.SetData(DataFormats.FileDrop, files);

            DragDrop.DoDragDrop(sender as DependencyObject, dragData, DragDropEffects.Copy);

            e.Handled = true;
        }

        #region initializing
        protected void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (EventWasOnItem(e))
            {
                startDragPoint = e.GetPosition(this);
                dragInited = true;
                Focus();
            }
        }

        /// <summary>
        /// Each axis is tested on its own: if the minimum distance were 4, moving 5 pixels right
        /// would start a drag, but 3 right and 3 down would not.
        /// </summary>
        protected void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (dragInited == false || !EventWasOnItem(e)) return;
                Point pos = e.GetPosition(this);
                Vector diffVector = startDragPoint - pos;

                if ((Math.Abs(diffVector.X) > SystemParameters.MinimumHorizontalDragDistance)
                    || (Math.Abs(diffVector.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    // Cleared before dragging so that moves after the drag returns do not start
                    // another drag before the next press.
                    dragInited = false;
                    doDrag(sender, e);
                }
            }
        }

        protected void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragInited = false;
        }
        #endregion
        #endregion

        #region Drop
        /// <summary>
        /// Insertion index for the next drop: set by computeDropIndex, set to -1 for general drops,
        /// and passed to the manager unchanged.
        /// </summary>
        private int dropIndex = -1;

        /// <summary>
        /// Needs adorner to be set first, because it writes the adorner's TopOffset. Example: over
        /// item 2, which is 20 pixels high, a pointer below its midpoint gives index 3 and puts
        /// TopOffset at the item's bottom edge; a pointer above the midpoint gives 2 and the top
        /// edge.
        /// </summary>
        private void computeDropIndex(ListBox listBox, DragEventArgs e)
        {
            // Click where another item is
            WPFDragDropListBoxItem listboxitem = getListboxItem(e);

            // Click far away from any item?
            if (listboxitem == null && listBox.Items.Count > 0)
            {
                // Away from any item, the last item's container stands in, so the drop goes before
                // or after the last item; if that container is not available, the else branch uses
                // the item count with TopOffset 0.
                listboxitem = listBox.ItemContainerGenerator.ContainerFromIndex(listBox.Items.Count - 1) as WPFDragDropListBoxItem;
            }

            if (listboxitem != null)
            {
                dropIndex = listBox.ItemContainerGenerator.IndexFromContainer(listboxitem);
                Point position = e.GetPosition(listBox);
                Point upper = listboxitem.TranslatePoint(new Point(5, listboxitem.RenderSize.Height / 2), listBox);

                double offset = 0;
                if (position.Y > upper.Y)
                {
                    offset = listboxitem.RenderSize.Height;
                    dropIndex++;
                }
                adorner.TopOffset = listboxitem.TranslatePoint(new Point(5, offset), listBox).Y;
            }
            else
            {
                dropIndex = listBox.Items.Count;
                adorner.TopOffset = listBox.TranslatePoint(new Point(5, 0), listBox).Y;
            }
        }

        /// <summary>
        /// Only one preview adorner exists at a time; it is anchored to the item under the pointer,
        /// or to the list itself when there is none.
        /// </summary>
        private void addAdorner(ListBox listBox, DragEventArgs e)
        {
            removeAdorner(listBox);
            WPFDragDropListBoxItem listboxitem = getListboxItem(e);
            adorner = new DropPreviewAdorner(listBox, (listboxitem == null) ? (UIElement)listBox : listboxitem);
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(listBox);
            layer.Add(adorner);
        }

        private void removeAdorner(ListBox listBox)
        {
            if (adorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(listBox);
                layer.Remove(adorner);
            }
            adorner = null;
        }

        protected SolidColorBrush getGeneralAdornerBrush()
        {
            return Application.Current.Resources["RS_Brush_DnD_ToLocal"] as SolidColorBrush;
        }

        /// <summary>
        /// Covers the element's whole rendered area, so the general adorner spans the entire list.
        /// </summary>
        protected Rect GetChildRectangle(FrameworkElement element)
        {
            return new Rect(new Point(0, 0), new Size(element.RenderSize.Width, element.RenderSize.Height));
        }

        private void addGeneralAdorner(ListBox listBox, DragEventArgs e)
        {
            removeGeneralAdorner(listBox);
            generalAdorner = new BrushAdorner(listBox, getGeneralAdornerBrush(),GetChildRectangle(listBox));
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(listBox);
            layer.Add(generalAdorner);
        }

        private void removeGeneralAdorner(ListBox listBox)
        {
            if (generalAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(listBox);
                layer.Remove(generalAdorner);
            }
            generalAdorner = null;
        }

        #region drag event listeners
        private void listBox_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            DragDropPlaylistType dropType = DragDropPlaylistType.NoDrop;
            if (DragDropPlaylistManager != null)
            {
                dropType = DragDropPlaylistManager.isDropEnabled();
            }
            ListBox dragdropTarget = sender as ListBox;
            // A general drop covers the whole list and has no position, so dropIndex is reset to
            // -1.
            if (dropType == DragDropPlaylistType.GeneralDrop)
            {
                addGeneralAdorner(dragdropTarget, e);
                dropIndex = -1;
            }
            else
            {
                addAdorner(dragdropTarget, e);
                computeDropIndex(dragdropTarget, e);
            }
            // Only NoDrop refuses the drop; every other type allows a copy.
            e.Effects = dropType == DragDropPlaylistType.NoDrop ? DragDropEffects.None : DragDropEffects.Copy;
        }

        private void listBox_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            DragDropPlaylistType dropType = DragDropPlaylistType.NoDrop;
            if (DragDropPlaylistManager != null)
            {
                dropType = DragDropPlaylistManager.isDropEnabled();
            }
            // General drops keep the adorner from DragEnter; any other type, NoDrop included, gets
            // its preview adorner and index refreshed on each move.
            if (dropType != DragDropPlaylistType.GeneralDrop)
            {
                ListBox dragdropTarget = sender as ListBox;
                // A drag that entered as a general drop has no insertion line yet.
                if (adorner == null)
                {
                    addAdorner(dragdropTarget, e);
                }
                computeDropIndex(dragdropTarget, e);
            }
            e.Effects = dropType == DragDropPlaylistType.NoDrop ? DragDropEffects.None : DragDropEffects.Copy;
        }

        private void listBox_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            removeAdorner(sender as ListBox);
            removeGeneralAdorner(sender as ListBox);
        }

        /// <summary>
        /// Both adorners are removed first, so they disappear even when nothing is passed on. File
        /// paths take precedence, and links are read only when there are none.
        /// </summary>
        private void listBox_Drop(object sender, System.Windows.DragEventArgs e)
        {
            Focus();

            ListBox dragdropTarget = sender as ListBox;
            removeAdorner(dragdropTarget);
            removeGeneralAdorner(dragdropTarget);

            // Get filenames from DataBlock
            string[] files = GenUtils.GetDragFilePaths(e.Data);

            if (files != null)
            {
                if (DragDropPlaylistManager != null)
                {
                    DragDropPlaylistManager.doFilesDropOnListBox(files, dropIndex);
                }
            }
            else
            {
                MemoryStream ms = GenUtils.GetDragSearchLinks(e.Data);
                if (ms != null)
                {
                    if (DragDropPlaylistManager != null)
                    {
                        // Reads up to the stream's length in a single Read call; the stream is
                        // disposed whether or not a manager receives the bytes.
                        byte[] data = new Byte[(int)ms.Length];
                        ms.Read(data, 0, (int)ms.Length);
                        DragDropPlaylistManager.doSearchLinksDropOnListBox(data, dropIndex);
                    }
                    ms.Dispose();
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
