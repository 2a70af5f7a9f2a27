/*
 * Builds the controllers, control data and empty temporary folders the tests start from. It also
 * captures log output by adding a Trace listener for the life of a using block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SiCommonPortalController;
using SiCommonPortalInterface;
using Xunit;

// The update test writes beside SiCommonPortalController.dll, which every construction reads, and
// the log is captured through the process-wide Trace listeners.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiCommonPortal.Tests
{
    internal static class TestSupport
    {
        public static SiCPortalController NewController(string product = "CEREC")
        {
            // Only the product name and a fixed version are set. The product string changes which
            // updates construction installs, as the update test shows.
            return new SiCPortalController(new SiCPortalControlData.SiSPortalComProductInfo { m_sProduct = product, m_sVersion = "1.0" });
        }

        public static SiCPortalControlData ControlData(SiCPortalControlData.SiEPortalClientModus modus, string clientId, string assemblyFolder = null)
        {
            var data = new SiCPortalControlData();
            // The control data names the default product whatever product the controller was built
            // with. A null assemblyFolder leaves the download folder unset.
            data.m_infoProduct.m_sProduct = "CEREC";
            data.m_infoConfigGui.m_ePortalClientModus = modus;
            data.m_infoConfigGui.m_sDownloadFolderAssembly = assemblyFolder;
            data.m_sPortalClientId = clientId;
            return data;
        }

        public static string NewFolder()
        {
            // A new GUID on each call keeps tests' folders apart; nothing here deletes them
            // afterwards.
            var folder = Path.Combine(Path.GetTempPath(), "SiCommonPortal.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// Collects the lines written to the log while it is alive.
    /// </summary>
    internal sealed class LogCapture : TraceListener
    {
        public readonly List<string> Lines = new List<string>();

        public LogCapture()
        {
            Trace.Listeners.Add(this);
        }

        public override void Write(string message)
        {
            // Locked because log writes may come from threads other than the test's.
            lock (Lines) Lines.Add(message);
        }

        public override void WriteLine(string message)
        {
            // WriteLine records the same as Write, so each call adds one entry without a trailing
            // newline.
            Write(message);
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the listener on dispose stops it from collecting lines written by later
            // tests.
            Trace.Listeners.Remove(this);
            base.Dispose(disposing);
        }
    }
}
