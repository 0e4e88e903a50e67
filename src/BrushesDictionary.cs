using System.Collections.Generic;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// The brushes of a WPFMultiProgressBar, keyed by the indexes its ForegroundIndex and
    /// BackgroundIndex name.
    /// </summary>
    public class BrushesDictionary : Dictionary<int, Brush>
    {
    }
}
