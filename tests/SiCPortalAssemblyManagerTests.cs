/*
 * Checks how SiCPortalAssemblyManager.LoadAssembly reports the state of the client file in a
 * temporary folder, and when it reuses an assembly it has already loaded. A loadable client is
 * made by copying the assembly that holds SiEConfig into the folder.
 */
using System.IO;
using SiCommonPortalController;
using Xunit;
using static SiCommonPortal.Tests.TestSupport;
using States = SiCommonPortalController.SiCPortalAssemblyManager.LoadAssemblyStates;

namespace SiCommonPortal.Tests
{
    public class SiCPortalAssemblyManagerTests
    {
        /// <summary>
        /// The location of a real assembly on disk, used as the source whenever a test needs a
        /// client file that loads.
        /// </summary>
        private static readonly string anAssembly = typeof(VelleVan.Consts.SiEConfig).Assembly.Location;

        [Fact]
        public void LoadAssembly_AnswersByTheFile_AndReusesTheAssemblyUntilItIsDropped()
        {
            var folder = NewFolder();
            var path = Path.Combine(folder, "Client.dll");
            var manager = new SiCPortalAssemblyManager(folder, "Client.dll", false);

            Assert.Equal(States.ErrorFileNotFound, manager.LoadAssembly());
            // Three bytes are not a valid image, so the file is found but the load fails with
            // ErrorUnknown.
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            Assert.Equal(States.ErrorUnknown, manager.LoadAssembly());
            File.Copy(anAssembly, path, true);
            Assert.Equal(States.Success, manager.LoadAssembly());
            var used = manager.UsedAssembly;

            // The loaded assembly is held in UsedAssembly, so after deleting the file LoadAssembly
            // still answers Success with the same object. Only clearing UsedAssembly makes the
            // next call look at the disk again.
            File.Delete(path);
            Assert.Equal(States.Success, manager.LoadAssembly());
            Assert.Same(used, manager.UsedAssembly);
            manager.UsedAssembly = null;
            Assert.Equal(States.ErrorFileNotFound, manager.LoadAssembly());
        }

        [Fact]
        public void LoadAssembly_LoadsThePluginAssembliesInOrthoModeOnly()
        {
            var folder = NewFolder();
            File.Copy(anAssembly, Path.Combine(folder, "Client.dll"));
            // The @1 file is not an assembly: the manager built with false ignores it, and the one
            // built with true fails on it.
            File.WriteAllBytes(Path.Combine(folder, "Client@1.dll"), new byte[] { 1, 2, 3 });

            Assert.Equal(States.Success, new SiCPortalAssemblyManager(folder, "Client.dll", false).LoadAssembly());
            Assert.Equal(States.ErrorUnknown, new SiCPortalAssemblyManager(folder, "Client.dll", true).LoadAssembly());
        }
    }
}
