// Stand-in for UsageStatistics of the maker's BelsaTra.BaseServicesNet library: reports go to
// System.Diagnostics.Trace.
using System.Diagnostics;

namespace BelsaTra.BaseServicesNet
{
    public static class UsageStatistics
    {
        public static void AppendReport(string category, string name)
        {
            Trace.WriteLine(name, category);
        }
    }
}
