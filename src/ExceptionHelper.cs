using System;
using System.Diagnostics;

namespace BelsaTra.GarmeRix
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Runs the action; an exception from it is written to Trace instead of being thrown, so
        /// a failing click handler does not end the program.
        /// </summary>
        public static void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }
    }
}
