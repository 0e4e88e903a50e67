using System.Collections.Generic;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// The icons of a WPFStateIcon; a list, so XAML can fill it.
    /// </summary>
    public class ImageList : List<ImageSource>
    {
        /// <summary>
        /// Null for an index outside the list.
        /// </summary>
        public ImageSource GetIcon(int index)
        {
            if (index < 0 || index >= Count)
                return null;

            return this[index];
        }

        public int IconCount()
        {
            return Count;
        }
    }
}
