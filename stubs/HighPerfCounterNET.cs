// Stand-in for the performance counters of the maker's BelsaTra.Utils library, with the members
// GarmeRix calls.
using System;
using System.Diagnostics;

namespace BelsaTra.Utils
{
    /// <summary>
    /// A named total of measured times, filled by HpcHelperNET.
    /// </summary>
    public class HighPerfCounterNET
    {
        public HighPerfCounterNET(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public int Count { get; private set; }

        public TimeSpan TotalTime { get; private set; }

        internal void Add(TimeSpan elapsed)
        {
            Count++;
            TotalTime += elapsed;
        }
    }

    /// <summary>
    /// Measures the time from its creation to Dispose and adds it to its counter.
    /// </summary>
    public class HpcHelperNET : IDisposable
    {
        private readonly HighPerfCounterNET counter;
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public HpcHelperNET(HighPerfCounterNET counter)
        {
            this.counter = counter;
        }

        public void Dispose()
        {
            counter.Add(stopwatch.Elapsed);
        }
    }
}
