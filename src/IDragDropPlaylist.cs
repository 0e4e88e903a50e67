namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// How a WPFDragDropListBox takes a drop: NoDrop refuses it, GeneralDrop highlights the whole
    /// list and drops with index -1, InsertDrop draws the insertion line and drops at its slot.
    /// </summary>
    public enum DragDropPlaylistType
    {
        NoDrop,
        GeneralDrop,
        InsertDrop
    }

    /// <summary>
    /// Implemented by the owner of a WPFDragDropListBox and handed in through
    /// SetIDragDropPlaylist; the list box asks it what to drag and passes drops on to it.
    /// </summary>
    public interface IDragDropPlaylist
    {
        /// <summary>
        /// The paths to drag out, or null when there is nothing to drag.
        /// </summary>
        string[] getDraggedFiles();

        DragDropPlaylistType isDropEnabled();

        /// <summary>
        /// dropIndex is the slot to insert at, or -1 for a GeneralDrop.
        /// </summary>
        void doFilesDropOnListBox(string[] files, int dropIndex);

        void doSearchLinksDropOnListBox(byte[] data, int dropIndex);
    }
}
