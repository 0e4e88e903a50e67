// Stand-in for GenUtils of the maker's BelsaTra.Utils library, with the members GarmeRix calls.
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace BelsaTra.Utils
{
    public static class GenUtils
    {
        /// <summary>
        /// The clipboard and drag-and-drop format of search links.
        /// </summary>
        public const string SearchLinksFormat = "SearchLinks";

        /// <summary>
        /// The FileDrop paths, or null when the data holds none.
        /// </summary>
        public static string[] GetDragFilePaths(IDataObject data)
        {
            return data.GetData(DataFormats.FileDrop) as string[];
        }

        /// <summary>
        /// The search-links data, or null when the data holds none.
        /// </summary>
        public static MemoryStream GetDragSearchLinks(IDataObject data)
        {
            return data.GetData(SearchLinksFormat) as MemoryStream;
        }

        public static bool IsTouchDevice()
        {
            foreach (TabletDevice device in Tablet.TabletDevices)
            {
                if (device.Type == TabletDeviceType.Touch)
                    return true;
            }
            return false;
        }
    }
}
