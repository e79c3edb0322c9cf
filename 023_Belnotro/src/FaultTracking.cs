using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Belnotro
{
    /// <summary>
    /// A utility class used to track and record faults in a client application.
    /// </summary>
    public static class FaultTracking
    {
        private static IFaultTrackingService sm_service;

        /// <summary>
        /// Gets or sets the fault tracking service responsible for recording faults. When null, no faults are recorded.
        /// </summary>
        public static IFaultTrackingService Service
        {
            get { return sm_service; }
            set { sm_service = value; }
        }

        /// <summary>
        /// Determines whether fault tracking is enabled. When false, no faults are recorded.
        /// </summary>
        public static bool IsEnabled
        {
            get { return sm_service != null; }
        }

        /// <summary>
        /// Records the given exception.
        /// </summary>
        /// <param name="ex">The exception to record.</param>
        public static void LogException(Exception ex)
        {
            // An empty message leaves the fault's message as the exception produced it.
            LogException(ex, string.Empty);
        }

        /// <summary>
        /// Performs the actual fault recording, with an informative message.
        /// </summary>
        /// <param name="exception">The exception to record.</param>
        /// <param name="message">An informative message.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want errors logging faults to crash the application.")]
        public static void LogException(Exception exception, string message)
        {
            // A null exception is a caller error and is thrown before the guard below, so it
            // surfaces even when tracking is off.
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // Reads the static field once here but again at the RecordFault call; clearing Service
            // in between would make that call throw, which the catch below absorbs.
            if (!IsEnabled)
            {
                return;
            }

            // Everything after this point is wrapped so that a failure while building or recording
            // the fault is traced and swallowed, never rethrown into the application.
            try
            {
                Fault fault = new Fault(exception);
                // GetEntryAssembly returns null when there is no managed entry point, for example
                // under some hosts or test runners; this library's own assembly is then used
                // instead.
                Assembly assembly = Assembly.GetEntryAssembly();

                if (assembly == null)
                {
                    assembly = Assembly.GetExecutingAssembly();
                }

                AssemblyName assemblyName = assembly.GetName();

                if (!string.IsNullOrEmpty(message))
                {
                    // The message is appended directly with no separator, so the caller must
                    // supply any spacing or punctuation it wants.
                    fault.Message = fault.Message + message;
                }
                Guid machineGuid = MachineIdHelper.Get();
                // An empty Guid means no machine id was obtained, so the fault keeps whatever
                // MachineId its constructor set.
                if (machineGuid != Guid.Empty)
                {
                    fault.MachineId = machineGuid;
                }
                fault.OperatingSystem = Environment.OSVersion.ToString();
                fault.ApplicationName = assemblyName.ToString();
                fault.Version = assemblyName.Version.ToString();

                // Gathering hardware details queries WMI and can be slow or fail; a failure here
                // drops the whole fault into the catch below.
                fault.SystemInformation = InfoCollector.SystemInformation.CollectInformation();

                Trace.WriteLine(message);
                Trace.WriteLine(exception.ToString());
                sm_service.RecordFault(fault);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                Console.WriteLine(e.ToString());
                // Only compiled in for INTERNAL, DEBUG or DEV builds, so release callers never
                // touch the temp file.
                WriteFaultException(e);
            }
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless one of these symbols is defined
        /// in the calling build.
        /// </summary>
        [Conditional("INTERNAL")]
        [Conditional("DEBUG")]
        [Conditional("DEV")]
        private static void WriteFaultException(Exception ex)
        {
            // Appends in UTF-16 to a fixed file in the user's temp folder, so repeated failures
            // accumulate in one file.
            System.IO.File.AppendAllText(
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BelnotroFaultTrackingError.log"),
                ex.ToString(),
                System.Text.Encoding.Unicode);
        }
    }
}
