using System;
using System.IO;
using System.Reflection;

namespace SiCommonPortalController
{
    /// <summary>
    /// Loads the portal client assembly from its folder and keeps it until UsedAssembly is set to
    /// null. The file is read into memory first, so the dll on disk stays replaceable and
    /// deletable while the assembly is in use.
    /// </summary>
    public class SiCPortalAssemblyManager
    {
        public enum LoadAssemblyStates
        {
            Success,
            ErrorFileNotFound,
            ErrorUnknown
        }

        /// <summary>
        /// Full name of the client class in the portal client assembly.
        /// </summary>
        public const string PortalManagerHubName = "Evvovik.PortalClient.PortalManagerHub";

        private readonly string assemblyFolder;
        private readonly string assemblyName;
        private readonly bool orthoMode;

        public Assembly UsedAssembly { get; set; }

        public SiCPortalAssemblyManager(string assemblyFolder, string assemblyName, bool orthoMode)
        {
            this.assemblyFolder = assemblyFolder;
            this.assemblyName = assemblyName;
            this.orthoMode = orthoMode;
        }

        /// <summary>
        /// In Ortho mode the plug-in assemblies beside the client assembly, named like it with
        /// "@" and a plug-in number before ".dll", are loaded too.
        /// </summary>
        public LoadAssemblyStates LoadAssembly()
        {
            if (UsedAssembly != null)
            {
                return LoadAssemblyStates.Success;
            }

            var assemblyPath = Path.Combine(assemblyFolder, assemblyName);
            if (!File.Exists(assemblyPath))
            {
                return LoadAssemblyStates.ErrorFileNotFound;
            }

            try
            {
                var assembly = Assembly.Load(File.ReadAllBytes(assemblyPath));
                if (orthoMode)
                {
                    var pluginPattern = Path.GetFileNameWithoutExtension(assemblyName) + "@*" + Path.GetExtension(assemblyName);
                    foreach (var pluginPath in Directory.GetFiles(assemblyFolder, pluginPattern))
                    {
                        Assembly.Load(File.ReadAllBytes(pluginPath));
                    }
                }
                UsedAssembly = assembly;
                return LoadAssemblyStates.Success;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error("Could not load " + assemblyPath, ex);
                return LoadAssemblyStates.ErrorUnknown;
            }
        }
    }
}
