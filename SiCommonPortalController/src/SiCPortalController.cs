/*
 * Coordinates portal clients created from a separately loaded assembly, keeping one
 * SiCPortalClientData per client type in portalClientList and relaying calls between the host and
 * those clients. The constructor first copies pending update files over the plug-in assembly, then
 * picks the registry settings path and starts a background LabProfileService client. Initialize
 * and getOrCreatePortalClient load the assembly, create a client and hook its events to handlers
 * here. Those handlers mostly raise this class's own events, or fall back to registry, logging,
 * step-menu or message-box defaults when the host has no subscriber. Login, order, 3D model and
 * case state are cached and replayed to clients started later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;
using SiCommonPortalInterface.PortalReceiveOrder;
using SiControls.Manager;

namespace SiCommonPortalController
{
	/// <summary>
	/// Implements SiIPortalController. Every lookup goes through the client type, so most methods
	/// act on the first list entry of a given type and silently do nothing, or only log, when no
	/// such entry exists.
	/// </summary>
	public class SiCPortalController : SiIPortalController
	{
		/// <summary>
		/// File inside an update folder whose presence means the update was already tried.
		/// executeUpdate then reads its text instead of installing again.
		/// </summary>
		private const string updateLogFileName = "user.log";

		public string OrderNumber { get; set; }

		/// <summary>
		/// Registry of created clients. getOrCreatePortalClient reuses an entry of the same type
		/// instead of adding a second one. CaseInfo entries made by initializePortalClientAssembly
		/// never get a PortalClient, which is why most loops test PortalClient for null.
		/// </summary>
		private readonly List<SiCPortalClientData> portalClientList = new List<SiCPortalClientData>();
		/// <summary>
		/// Source Uris of resource dictionaries already merged into the application resources, so a
		/// repeated OnSetPortalClientResources call with the same Source is ignored.
		/// </summary>
		private readonly List<Uri> addedResources = new List<Uri>();

		/// <summary>
		/// Last PortalClient, DoctorClient or InLabClient entry created. RemovePortalClient does
		/// not reset it, so DoClientStepMenuItemFunctionAsync also checks that the entry is still
		/// in portalClientList.
		/// </summary>
		private SiCPortalClientData stepMenuClient;

		private const string portalClientAssemblyName = "Evvovik.PortalClient.dll";
		private const string portalClientAssemblyFolder = "ConnectPortal";
        /// <summary>
        /// Only subfolders whose names start with this prefix are treated as update folders by
        /// executeUpdate. Other folders in the lists are ignored there.
        /// </summary>
        private const string updatePrefix = "Rev";

        /// <summary>
        /// Filled by OnAddUpdateToInstall with the file content and target path a client hands
        /// over. Entries are only appended in this class.
        /// </summary>
        public List <PortalClientUpdate> PortalClientUpdates = new List<PortalClientUpdate>();
		/// <summary>
		/// Value type pairing an update's target path with its file bytes.
		/// </summary>
		public struct PortalClientUpdate
		{
			public string FilePath { get; set; }
			public byte[] RawData { get; set; }

		}

		/// <summary>
		/// Set only by a successful login in OnUserLoggedInAsync and cleared by a successful
		/// logout. It is passed to every StartAsync, and while it is null the chat client is
		/// minimized before other clients start.
		/// </summary>
		private SiCPortalUserLoginData userLoginData;
	    /// <summary>
	    /// Once true it is never reset. After the first client has run Initialize, every later
	    /// initialization gets m_bUpdateForbidden set, so only the first one may update.
	    /// </summary>
	    private bool isUpdateForbiddenByHost = false;

		/// <summary>
		/// Order parked by OnShowOrderAsync when a new client instance has to be started first.
		/// SendConfigurationEntryPointAsync and DoSendReceiveOrderAsync pass it to StartAsync and
		/// then set it back to null.
		/// </summary>
		private object currentClientOrder = null;
		/// <summary>
		/// Created lazily by getOrCreatePortalClient and reused for every later client. Initialize
		/// drops it so that a retry loads the assembly again.
		/// </summary>
		private SiCPortalAssemblyManager AssemblyManager { get; set; }

		private string currentProduct;
		/// <summary>
		/// Subkey passed to every registry read and write, below whatever
		/// SiCPortalRegistryHelper.basePath holds at the time of the call.
		/// </summary>
		private const string registryConnectPath = "ConnectPortal";

        /// <summary>
        /// orderStatus and modelStatus are cached so SendChatEntryPointAsync can replay them to a
        /// chat client started later. caseStatus starts as Closed and is returned by
        /// OnRequestCurrentCaseStatus.
        /// </summary>
        private SiEPortalOrderStatus orderStatus;
        private SiEPortal3DModelStatus modelStatus;
        private SiEPortalCaseStatus caseStatus = SiEPortalCaseStatus.Closed;
        private bool showOrderEnabled = true;

		/// <summary>
		/// Steps run in a fixed order: updates first, then the registry path, then the background
		/// preload. Any exception is logged as a warning, so construction never fails; it only
		/// leaves later steps undone.
		/// </summary>
		public SiCPortalController(SiCPortalControlData.SiSPortalComProductInfo productInfo)
		{
			try
			{
                // Verzeichnis unter dem der Updater liegt (hardcoded)
                var pluginFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), portalClientAssemblyFolder);

				// Must be set before checkForClientUpdate, which reads it for the Ortho check and
				// throws if it is null. The exception is then caught and logged below.
				currentProduct = productInfo.m_sProduct;

				// Runs before any client assembly is loaded in this process, so the assembly file
				// on disk can still be overwritten.
				checkForClientUpdate(pluginFolder);

				// The first settings path is the default. If its WebServiceURL value is empty or
				// missing, the second path is used. basePath is static, and
				// initializePortalClientAssembly and getOrCreatePortalClient overwrite it later.
				SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
				if (String.IsNullOrEmpty(SiCPortalRegistryHelper.GetConfigString(
					SiCPortalRegistryHelper.SiERegistryScope.System, registryConnectPath, "WebServiceURL", "")))
				{
					SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
				}

    			// With a debugger attached the background preload is skipped, so the
    			// LabProfileServiceClient entry is only created when Initialize asks for it.
    			if (!System.Diagnostics.Debugger.IsAttached)
				{
					// Load the PortalClient Assemblies now
					SiCPortalLogger.Instance.Debug("PortalClient will be loaded");

					initializeLabProfileClient(productInfo);
				}
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Warn("Initialization failed", ex);
			}
		}

        /// <summary>
        /// Creates the LabProfileService client and starts its Initialize on a thread-pool task.
        /// The task is not awaited; if it fails, the failure is logged.
        /// </summary>
        private void initializeLabProfileClient(SiCPortalControlData.SiSPortalComProductInfo productInfo)
        {
            // Preload so the first call is faster
            try
            {
                // Control data for a LabProfileService client. The download folder is the same
                // plug-in folder the constructor checked for updates.
                var controlData = new SiCPortalControlData();
                controlData.m_infoConfigGui = new SiCPortalControlData.SiSPortalGuiConfigurationInfo();
                controlData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.LabProfileService;
                controlData.m_infoProduct.m_sProduct = productInfo.m_sProduct;
                controlData.m_infoProduct.m_sVersion = productInfo.m_sVersion;
                controlData.m_infoConfigGui.m_sDownloadFolderAssembly = Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), portalClientAssemblyFolder);

                var envData = new SiCPortalEnvironmentData();
                // The client is registered in portalClientList with its ControlData before the
                // background Initialize starts, so a later request of the same type reuses it
                // without initializing it again. A failed Initialize clears ControlData again.
                var clientData = getOrCreatePortalClient(controlData);
                clientData.EnvironmentData = envData;
                clientData.ControlData = controlData;
#pragma warning disable 4014
                // Fire-and-forget. Initialize runs on the thread pool with no GUI container, and
                // the constructor returns without waiting.
                Task.Factory.StartNew(() => clientData.PortalClient.Initialize(controlData, envData, Guid.Empty, null))
                    .ContinueWith(t =>
                    {
                        // Clearing ControlData after a failure makes
                        // initializePortalClientAssembly treat this client as uninitialized. A
                        // later Initialize for the same mode then calls the client's Initialize
                        // again instead of skipping it.
                        clientData.ControlData = null;
                        SiCPortalLogger.Instance.Warn("Could not initialize PortalClient at startup", t.Exception);
                    }, TaskContinuationOptions.OnlyOnFaulted);
#pragma warning restore 4014
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Could not load PortalClient at startup", ex);
            }
        }

		/// <summary>
		/// Tries once with updates allowed. Of the values initializePortalClientAssembly returns,
		/// only Failed matches this condition; it returns nothing but NoNewVersion or Failed. On a
		/// match the manager is dropped, the downloaded assembly is deleted, and a second attempt
		/// runs with updates forbidden.
		/// </summary>
		public SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer)
		{
			SiEPortalControlMessage retMessage = initializePortalClientAssembly(controlData, environmentData, guiContainer, true);
		    if (retMessage == SiEPortalControlMessage.NewVersionInstalled ||
		        retMessage == SiEPortalControlMessage.Failed ||
		        retMessage == SiEPortalControlMessage.Updateinstalled)
            {
			    if (AssemblyManager != null)
			    {
			        // Releasing UsedAssembly and the manager makes getOrCreatePortalClient build a
			        // fresh SiCPortalAssemblyManager and load the assembly again on the retry.
			        AssemblyManager.UsedAssembly = null;
			        AssemblyManager = null;
			    }

				// The path is built by plain concatenation with a backslash, so
				// m_sDownloadFolderAssembly must not end in a separator for File.Exists to match
				// the same file it deletes.
				if (File.Exists(controlData.m_infoConfigGui.m_sDownloadFolderAssembly + @"\" + portalClientAssemblyName))
				{
					File.Delete(controlData.m_infoConfigGui.m_sDownloadFolderAssembly + @"\" + portalClientAssemblyName);
				}

				// With checkForUpdate false, initializePortalClientAssembly sets
				// m_bUpdateForbidden and isUpdateForbiddenByHost. A client entry already in the
				// list is reused, and is initialized only if its ControlData is still null.
				retMessage = initializePortalClientAssembly(controlData, environmentData, guiContainer, false);
			}
			return retMessage;
		}

		/// <summary>
		/// Returns Failed when no PortalClient could be created or any step throws, and
		/// NoNewVersion otherwise. CaseInfo mode never touches the assembly.
		/// </summary>
		private SiEPortalControlMessage initializePortalClientAssembly(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer, bool checkForUpdate)
		{
			SiEPortalControlMessage retMessage = SiEPortalControlMessage.NoNewVersion;
            // CaseInfo clients are bookkeeping only: an entry with an id and no PortalClient.
            // Opening one broadcasts Opened to the InLab-related clients through
            // CaseStatusChanged.
            if (controlData.m_infoConfigGui.m_ePortalClientModus == SiCPortalControlData.SiEPortalClientModus.CaseInfo)
            {
                var client = getRunningPortalClient(SiEPortalClientType.CaseInfoClient);
                if (client == null)
                {
                    client = new SiCPortalClientData();
                    client.ClientType = SiEPortalClientType.CaseInfoClient;
                    portalClientList.Add(client);
                }
                client.PortalClientId = controlData.m_sPortalClientId;
                CaseStatusChanged(SiEPortalCaseStatus.Opened);

                retMessage = SiEPortalControlMessage.NoNewVersion;
            }
            else
            {
                try
                {
                    // The base path is chosen from the product name case-insensitively, and is
                    // left unchanged when neither substring matches. A null product name throws,
                    // which is caught and logged below without stopping initialization.
                    if (controlData.m_infoProduct.m_sProduct.ToLower().Contains("cerec"))
                    {
                        SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                    }
                    else if (controlData.m_infoProduct.m_sProduct.ToLower().Contains("inlab"))
                    {
                        SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                    }
                }
                catch
                {
                    SiCPortalLogger.Instance.Warn("unhandled exception occured");
                }

                SiCPortalLogger.Instance.EnterCall("Start Initialize");

                try
                {
                    // Can return an entry with a null PortalClient after a load failure, or null
                    // when CreateInstance gives nothing. In the latter case the PortalClient
                    // access below throws and the catch reports Failed.
                    var clientData = getOrCreatePortalClient(controlData);

                    if (clientData.PortalClient == null)
                    {
                        retMessage = SiEPortalControlMessage.Failed;
                    }
                    else
                    {
                        // Updates are forbidden on a retry, once any client has initialized, and
                        // always for the DateTimeService mode. The flag is also latched here for
                        // all later calls.
                        if (!checkForUpdate || isUpdateForbiddenByHost || controlData.m_infoConfigGui.m_ePortalClientModus == SiCPortalControlData.SiEPortalClientModus.DateTimeService)
                        {
                            controlData.m_infoConfigGui.m_bUpdateForbidden = true;
                            isUpdateForbiddenByHost = true;
                        }

                        // A null ControlData means the client was never initialized, or its
                        // background Initialize failed. An existing initialized client only gets
                        // its id refreshed in getOrCreatePortalClient and is not reinitialized.
                        if (clientData.ControlData == null)
                        {
                            clientData.PortalClient.Initialize(controlData, environmentData, Guid.Empty, guiContainer);
                            clientData.EnvironmentData = environmentData;
                            clientData.ControlData = controlData;
                            clientData.GuiControl = guiContainer;
                            // From here on every further client initialization runs with
                            // m_bUpdateForbidden set.
                            isUpdateForbiddenByHost = true;
                        }
                    }
                    // Marks the client as in the foreground. OnShowOrderAsync opens orders
                    // directly only in clients whose IsInBackground is false.
                    clientData.IsInBackground = false;
                }
                catch (Exception ex)
                {
                    SiCPortalLogger.Instance.Error("Error unknown Initializing PortalClient Assemblies");
                    SiCPortalLogger.Instance.Error(ex);
                    SiCPortalLogger.Instance.LeaveCall("Start Initialize");
					retMessage = SiEPortalControlMessage.Failed;
                }
            }
			return retMessage;
		}

        /// <summary>
        /// First entry of the given type, or null. Callers depend on there being one entry per
        /// type.
        /// </summary>
        private SiCPortalClientData getRunningPortalClient(SiEPortalClientType type)
        {
            return portalClientList.FirstOrDefault(c => c.ClientType == type);
        }

		/// <summary>
		/// Reuses the first entry of the mode's client type and updates its id. Otherwise it loads
		/// the assembly, creates the instance, lists the entry and hooks its events. On load
		/// failures it returns a new unlisted entry without a PortalClient. ConvertClientModeToType
		/// runs outside the try, so unsupported modes throw to the caller.
		/// </summary>
		private SiCPortalClientData getOrCreatePortalClient(SiCPortalControlData controlData)
		{
			var curClientModus = controlData.m_infoConfigGui.m_ePortalClientModus;

			SiCPortalClientData currentClientData = null;
			var type = ConvertClientModeToType(curClientModus);

			try
			{
				var found = false;

				// Is a client for the selected ClientModus already initialized or running?
				currentClientData = portalClientList.FirstOrDefault(c => c.ClientType == type);
				// The mapping is not name-for-name: the Doctor mode maps to InLabClient and the
				// Practice mode maps to DoctorClient. A lookup here therefore finds whichever
				// entry ConvertClientModeToType pairs with the mode.
				if (currentClientData != null)
				{
					currentClientData.PortalClientId = controlData.m_sPortalClientId;
					found = true;
					SiCPortalLogger.Instance.Debug("running Client found in List of Clients");
				}

				// create a new client if not already started or initialized
				if (!found)
				{
					currentClientData = new SiCPortalClientData();

					if (AssemblyManager == null)
					{
						SiCPortalLogger.Instance.Debug("Create AssemblyManager");
						// The Ortho flag is fixed when the manager is first created. It is reused
						// for every later client until Initialize or an update resets
						// AssemblyManager to null.
						AssemblyManager = new SiCPortalAssemblyManager(controlData.m_infoConfigGui.m_sDownloadFolderAssembly, portalClientAssemblyName, currentProduct.Contains("Ortho"));
					}

					SiCPortalLogger.Instance.Debug("Load Assembly");
					// Every result other than Success returns the unlisted entry with a null
					// PortalClient. Initialize then reports Failed and retries once.
					var loadAssemblyResult = AssemblyManager.LoadAssembly();

					if (loadAssemblyResult == SiCPortalAssemblyManager.LoadAssemblyStates.Success)
					{
						SiCPortalLogger.Instance.Debug("Load Assembly successful");
						try
						{
							SiCPortalLogger.Instance.Info("Create PortalClient Instance");
							// The instance is created by type name from the loaded assembly. A
							// null result is logged through OnLogError and makes this method
							// return null.
							var instance = AssemblyManager.UsedAssembly.CreateInstance(SiCPortalAssemblyManager.PortalManagerHubName);

							if (instance == null)
							{
								OnLogError("could not instanciate PortalClient", null, this.GetType().ToString(), AssemblyManager.ToString(), 0);
								return null;
							}

							currentClientData.PortalClient = instance as SiIPortalInterface;

							// The entry is listed before its events are hooked and before its type
							// and id are set below.
							portalClientList.Add(currentClientData);
							AddEventHandlers(currentClientData.PortalClient);

							currentClientData.ClientType = type;
							currentClientData.PortalClientId = controlData.m_sPortalClientId;

							SiCPortalLogger.Instance.Info("Create PortalClient Instance successful");
						}
						catch (Exception ex)
						{
                            SiCPortalLogger.Instance.Warn(string.Format("Error unknown in Get PortalClient Assembly: {0}", ex));
							SiCPortalLogger.Instance.LeaveCall("Start Initialize");
							return currentClientData;
						}
						// After a successful creation the base path follows the client type,
						// overriding the product-based choice made in
						// initializePortalClientAssembly. Other types keep the current path.
						if (type == SiEPortalClientType.PortalClient || type == SiEPortalClientType.DoctorClient)
						{
							SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
						}
						else if (type == SiEPortalClientType.InLabClient)
						{
							SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
						}
					}
					else
					{
						// Some Error occured
						if (loadAssemblyResult == SiCPortalAssemblyManager.LoadAssemblyStates.ErrorUnknown)
						{
                            SiCPortalLogger.Instance.Error("Error unknown");
							SiCPortalLogger.Instance.LeaveCall("Start Initialize");
							return currentClientData;
						}
						if (loadAssemblyResult == SiCPortalAssemblyManager.LoadAssemblyStates.ErrorFileNotFound)
						{
                            SiCPortalLogger.Instance.Error("Error File not found");
							SiCPortalLogger.Instance.LeaveCall("Start Initialize");
							return currentClientData;
						}
	                    SiCPortalLogger.Instance.Error("Error unknown");
						SiCPortalLogger.Instance.LeaveCall("Start Initialize");
						return currentClientData;
					}

					// Only these three types can receive step-menu item functions. A later
					// creation of any of them replaces the previous step-menu client.
					if (type == SiEPortalClientType.PortalClient ||type == SiEPortalClientType.DoctorClient || type == SiEPortalClientType.InLabClient)
					{
						stepMenuClient = currentClientData;
					}
				}

                // Register StepMenuAction-Callback
                if (curClientModus != SiCPortalControlData.SiEPortalClientModus.Chat && OnStepMenuAction == null)
                {
                    // The static callback is installed only when no host handles OnStepMenuAction
                    // and the mode is not Chat. Each qualifying call replaces it, and it routes
                    // into DoClientStepMenuItemFunctionAsync.
                    SiCPortalStepMenuManager.DoOwnStepMenuItemFunction = (x => onOwnStepMenuItemFunctionAsync(x));
                }

				return currentClientData;
			}
			catch (Exception ex)
			{
                SiCPortalLogger.Instance.Error("Error unknown");
                SiCPortalLogger.Instance.Error(ex);
				SiCPortalLogger.Instance.LeaveCall("Start Initialize");
				return currentClientData;
			}
		}

        /// <summary>
        /// Splits the subfolders by '@' in their names. "Rev3" is a main update, while "Rev4@12" is
        /// an update for plugin 12 and is considered only in Ortho mode. Outside Ortho mode,
        /// folders containing '@' are ignored. The marker file is deleted only if every pass that
        /// ran reports success.
        /// </summary>
        private void checkForClientUpdate(string baseFolder)
        {
            if (Directory.Exists(baseFolder))
            {
                var subFolders = Directory.GetDirectories(baseFolder);
                var pluginFolders = new List<string>();
                var updateFolders = new List<string>();
                var pluginNumbers = new List<string>();

                bool isInOrthoMode = currentProduct.Contains("Ortho");

                foreach (var folder in subFolders)
                {
                    // A name with several '@' still counts as a plugin folder, and only the part
                    // after the first '@' becomes its plugin number.
                    var folderNameParts = new DirectoryInfo(folder).Name.Split('@');
                    if (folderNameParts.Length == 1)
                    {
                        // updates folders for the normal InLab-Mode don't need a suffix
                        updateFolders.Add(folder);
                    }
                    else if (isInOrthoMode)
                    {
                        // it is an updates folder for a plugin. Only added if currentProduct is Ortho
                        pluginFolders.Add(folder);
                        pluginNumbers.Add(folderNameParts[1]);
                    }
                }
                // The main pass sees only folders without '@'. An empty list, or one with no Rev
                // folder, returns true.
                bool updateExecuted = executeUpdate(updateFolders, baseFolder);
                // Plugin updates run only when the main update step reported true. Every plugin
                // pass runs, and a failed one keeps allowedUpdates.txt.
                if (updateExecuted && isInOrthoMode)
                {
                    foreach (var pluginNumber in pluginNumbers)
                    {
                        // The whole pluginFolders list is passed for every plugin number, and
                        // executeUpdate filters by the name suffix '@' and the number.
                        updateExecuted &= executeUpdate(pluginFolders, baseFolder, pluginNumber);
                    }
                }

                // Deletes the file in InLab-Folder which signals have executed
                var allowedUpdatesFile = Path.Combine(baseFolder, "allowedUpdates.txt");
                // When updateExecuted is false the marker file stays in place.
                if (File.Exists(allowedUpdatesFile) && updateExecuted)
                {
                    File.Delete(allowedUpdatesFile);
                }
            }
        }

        /// <summary>
        /// Replaces the dll, if there are one or more Folders, which are wished to be updated
        /// </summary>
        /// <param name="subFolders">Paths of folders which could be updated</param>
        /// <param name="baseFolder">The folder the update-folders are located in, usually the folder containing the Portal dlls</param> 
        /// <param name="pluginName">The pluginName, with which the folder-name ends, that is needed for an update of these plugins</param>
        /// <returns></returns>
        private bool executeUpdate(List<string> subFolders, string baseFolder, string pluginName = null)
        {
            // Get Directory-Info of the newest update which have been tried to execute
            DirectoryInfo newestUpdateDirectory = null;
            // Keeps the newest matching folder by creation time and deletes each older one.
            // Example: with older folder A seen first and newer B second, A is deleted and B is
            // kept. If B is older, B is deleted instead. Equal times delete the later-listed
            // folder.
            foreach (var updateFolder in subFolders)
            {
                var dirInfo = new DirectoryInfo(updateFolder);
                // Is this update for the current InLab(and Plugin)?
                bool checkPluginMatch = pluginName == null || dirInfo.Name.EndsWith("@" + pluginName);
                // is this folder an updates folder?
                if (dirInfo.Name.StartsWith(updatePrefix) && checkPluginMatch)
                {
                    // The first matching folder is kept without comparison. Only later matches
                    // trigger a deletion.
                    if (newestUpdateDirectory == null)
                    {
                        newestUpdateDirectory = dirInfo;
                    }
                    else
                    {
                        // A failed delete only logs. newestUpdateDirectory then stays on the older
                        // folder if the delete of it threw before the reassignment.
                        try
                        {
                            // compare the creation time of the updates folders
                            if (dirInfo.CreationTime > newestUpdateDirectory.CreationTime)
                            {
                                // delete the folder with older creation time
                                Directory.Delete(newestUpdateDirectory.FullName, true);
                                newestUpdateDirectory = dirInfo;
                            }
                            else
                            {
                                // i.e. revocation of a revocation, delete the folder with the older rev-Number
                                Directory.Delete(updateFolder, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // In this case it is not problematic, when deleting went wrong, so only logging
                            SiCPortalLogger.Instance.Warn("An error occurred while while deleting obsolete update-directories.", ex);
                        }

                    }
                }
            }

            // With no matching update folder the pass counts as successful, so
            // checkForClientUpdate can go on to plugin passes and delete the marker file.
            var retVal = true;
            // A folder with no log file is installed and then deleted on success, so it runs once.
            // If the install fails the folder stays for the next start. If the log exists, the
            // result depends only on whether its text contains the marker string.
            if (newestUpdateDirectory != null)
            {
                var updateLogFile = Path.Combine(newestUpdateDirectory.FullName, updateLogFileName);
                if (!File.Exists(updateLogFile))
                {
                    // Update hasn't been tried yet
                    try
                    {
                        if (pluginName != null)
                        {
                            var pluginNameParts = portalClientAssemblyName.Split('.');
                            var pluginNameWithPostFix = pluginNameParts[0] + "." + pluginNameParts[1] + "@" + pluginName + "." + pluginNameParts[2];
                            retVal = InstallClientUpdate(Path.Combine(newestUpdateDirectory.FullName, pluginNameWithPostFix), Path.Combine(baseFolder, pluginNameWithPostFix));
                        }
                        else
                        {
                            // The main update copies the assembly file from the update folder over
                            // the one in baseFolder.
                            retVal = InstallClientUpdate(Path.Combine(newestUpdateDirectory.FullName, portalClientAssemblyName), Path.Combine(baseFolder, portalClientAssemblyName));
                        }

                        // Update was successfully executed?
                        if (retVal)
                        {
                            // Delete update directory, so that update will not be executed again
                            Directory.Delete(newestUpdateDirectory.FullName, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // InstallClientUpdate catches its own errors, so this mostly sees a failed
                        // folder delete after a successful copy. retVal then stays true.
                        SiCPortalLogger.Instance.Warn("An error occurred while updating PortalClient-Assembly-Files.", ex);
                    }
                }
                else
                {
                    // Check if it was denied
                    retVal = File.ReadAllText(updateLogFile).Contains(@"<UpdateApproved>false");
                }
            }
            return retVal;
        }

		/// <summary>
		/// Informs every entry of the requested type that has a PortalClient, which in practice is
		/// at most one.
		/// </summary>
		public void PassVisibilityToClient(SiEPortalVisibilityMode mode, SiEPortalClientType clientToInform)
		{
			foreach (SiCPortalClientData client in portalClientList)
			{
				if (client.ClientType == clientToInform)
					if (client.PortalClient != null)
						client.PortalClient.SetVisibilityMode(mode);
			}
		}

		/// <summary>
		/// Pushes the environment to all clients in parallel and blocks until every client's async
		/// call is done.
		/// </summary>
		public void PassEnvironmentDataToClient(SiCPortalEnvironmentData environmentData)
		{
		    // Each client's SetEnvironmentDataAsync is started on the thread pool.
		    var setEnvTasks = new List<Task>();
		    foreach (var clientData in portalClientList)
			{
				if (clientData.PortalClient != null)
				{
                    // Unwrap makes the collected task complete only when the client's async call
                    // finishes, not when StartNew merely launched it.
                    setEnvTasks.Add(Task.Factory.StartNew(() => clientData.PortalClient.SetEnvironmentDataAsync(environmentData)).Unwrap());
                }
            }
		    // Blocks the calling thread until all calls complete. A failure in any client is
		    // rethrown as an AggregateException after all have finished.
		    Task.WaitAll(setEnvTasks.ToArray());
		}

		public void CaseStatusChanged(SiEPortalCaseStatus status)
		{
			// Targets InLabClient entries, plus PortalClient entries whose ControlData product
			// contains the same substring that selects the second settings path. Any other entry
			// type is never told about case status.
			var clientDataList = portalClientList.Where(x => x.ClientType == SiEPortalClientType.InLabClient || (x.ControlData != null && x.ControlData.m_infoProduct.m_sProduct.ToLower().Contains("inlab") && x.ClientType == SiEPortalClientType.PortalClient));

			foreach (var clientData in clientDataList)
			{
                clientData.PortalClient.CaseStatusChanged(status);
			}

			// The cache is updated after the clients are notified, and OnRequestCurrentCaseStatus
			// returns this value.
			caseStatus = status;
		}

		// Delegates PortalClient -to- Core
		public event Action<SiEPortalReceiveOrderMessage, string, string, string> OnSendReceiveOrderMessageResponse;
		/// <summary>
		/// Raises the event only when the host subscribed. orderNumber defaults to null for callers
		/// that have none.
		/// </summary>
		public void DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage message, string portalClientId, string fileName, string orderNumber = null)
		{
			SiCPortalLogger.Instance.EnterCall("Start to Core: ReceiveOrderMessage " + message.ToString() + " " + fileName);
			if (OnSendReceiveOrderMessageResponse != null)
				OnSendReceiveOrderMessageResponse(message, portalClientId, fileName, orderNumber);
			SiCPortalLogger.Instance.LeaveCall("Start to Core: ReceiveOrderMessage " + message.ToString() + " " + fileName);
		}

		/// <summary>
		/// Needs a running InLabClient: the new case directory is sent with that client's id, then
		/// the client asks the host to minimize it. RequestVisibility is raised without awaiting
		/// its task.
		/// </summary>
		public void OnOpenCaseFile(string fileName, string orderNumber)
		{
			var inLabClient = getRunningPortalClient(SiEPortalClientType.InLabClient);
			if (inLabClient != null)
			{
				DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.NewCaseDirectory, inLabClient.PortalClientId, fileName, orderNumber);
				if (RequestVisibility != null)
					RequestVisibility(SiEPortalVisibilityMode.Minimized, SiEPortalClientType.InLabClient);
			}
			else
				SiCPortalLogger.Instance.Error("No inlabClient started to Load ReceiveOrder");
		}

		/// <summary>
		/// The mapping is inverted. A request to minimize the preview maximizes the InLab client
		/// and ends the preview, while a request to maximize minimizes the client and starts the
		/// preview of fileNameRestoration.
		/// </summary>
		public void OnRequest3DModelVisibility(SiEPortalVisibilityMode visibility, string fileNameRestoration)
		{
			SiCPortalLogger.Instance.EnterCall("Start to Core: ReceiveOrderMessage Preview3DModel  " + fileNameRestoration);

			var inLabClient = getRunningPortalClient(SiEPortalClientType.InLabClient);
			if (inLabClient != null)
			{
				switch (visibility)
				{
					case SiEPortalVisibilityMode.Minimized:
						if (RequestVisibility != null)
							RequestVisibility(SiEPortalVisibilityMode.Maximized, SiEPortalClientType.InLabClient);
						DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.Preview3DModelEnd, inLabClient.PortalClientId, string.Empty);
						break;
					case SiEPortalVisibilityMode.Maximized:
						if (RequestVisibility != null)
							RequestVisibility(SiEPortalVisibilityMode.Minimized, SiEPortalClientType.InLabClient);
						DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.Preview3DModelStart, inLabClient.PortalClientId, fileNameRestoration);
						break;
					// Any other visibility value throws after EnterCall was logged, so no
					// LeaveCall follows.
					default:
						throw new ArgumentOutOfRangeException("visibility");
				}
			}
			else
				SiCPortalLogger.Instance.Error("OnRequest3DModel called from non-inLab-Client");
			SiCPortalLogger.Instance.LeaveCall("Start to Core: ReceiveOrderMessage Preview3DModel  " + fileNameRestoration);
		}

		// Handle Client Anfragen

		#region OrderAnfragen

		// Evvovik Applikation -> PortalClient
		public async Task<SiEPortalOrderMessage> CreateOrderAsync(SiCPortalOrder order)
		{
			// Needs a PortalClient entry. While no user is logged in, a chat client is minimized
			// first; minimizing a chat client does not close it. On success the order is stored
			// for DoRestartPortalAsync and status OrderReceived is pushed to the chat client. A
			// false StartAsync or an exception yields Failed.
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient: CreateOrder");

			try
			{
				var clientData = getRunningPortalClient(SiEPortalClientType.PortalClient);
				if (clientData == null)
				{
					SiCPortalLogger.Instance.Error("CreateOrder OrderFailed");
					SiCPortalLogger.Instance.LeaveCall("Start to PortalClient: CreateOrder");
					return SiEPortalOrderMessage.Failed;
				}

				var chatClient = getRunningPortalClient(SiEPortalClientType.ChatClient);
				if (chatClient != null && userLoginData == null)
				{
					await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Minimized, SiEPortalClientType.ChatClient);
				}

				var success = await clientData.PortalClient.StartAsync(order, userLoginData, null);
				if (success)
				{
					// Log only success case. OnErrorCase no interface call, and so no information present
					clientData.Order = order;
					OnChangeOrderStatus(SiEPortalOrderStatus.OrderReceived);

					return SiEPortalOrderMessage.Success;
				}
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Error("CreateOrder OrderFailed");
				SiCPortalLogger.Instance.Error(ex);
				SiCPortalLogger.Instance.LeaveCall("Start to PortalClient: CreateOrder");
			}
			return SiEPortalOrderMessage.Failed;
		}

		// InLab -> InLabClient -> PortalClient
		public async Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status)
        {
            // Cached first, so a chat client started later gets the status replayed by
            // SendChatEntryPointAsync. The chat client is then informed before the InLab client,
            // one after the other.
            modelStatus = status;

			var chatClient = getRunningPortalClient(SiEPortalClientType.ChatClient);
			if (chatClient != null)
			{
				await chatClient.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);
			}

			var inLabClient = getRunningPortalClient(SiEPortalClientType.InLabClient);
			if (inLabClient != null)
			{
				await inLabClient.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);
			}
		}

		#endregion

		#region ConfigurationSpecificMethods

		/// <summary>
		/// Starts the DoctorClient with the order parked by OnShowOrderAsync, if any, and clears
		/// that order on every path. An exception makes this request a close of the client through
		/// DoRequestClosePortal and returns Failed.
		/// </summary>
		public async Task<SiEPortalConfigurationMessage> SendConfigurationEntryPointAsync(SiEPortalConfigurationEntry entryPoint)
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient: SendConfigurationEntryPoint");

			var retMessage = SiEPortalConfigurationMessage.Failed;
			var clientData = getRunningPortalClient(SiEPortalClientType.DoctorClient);
			if (clientData != null)
			{
				try
				{
					var chatClient = getRunningPortalClient(SiEPortalClientType.ChatClient);
					if (chatClient != null && userLoginData == null)
					{
						await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Minimized, SiEPortalClientType.ChatClient);
					}

					var success = await clientData.PortalClient.StartAsync(currentClientOrder, userLoginData, entryPoint);
					if (success)
					{
						//only log success case. acceptBaseline at the end is called explicitly in this case. in all other cases only cancel button is availabe. so no further log necessary
						clientData.Order = currentClientOrder as SiCPortalOrder;
						retMessage = SiEPortalConfigurationMessage.Success;
					}
				}
				catch
				{
					// Clicking the ShutdownButton leads to an Exception, so no good Idea to log it
					DoRequestClosePortal(clientData.PortalClientId);
				}
			}
			else
			{
				SiCPortalLogger.Instance.Error("no client initialized");

				retMessage = SiEPortalConfigurationMessage.Failed;
			}
			currentClientOrder = null;
			return retMessage;
		}

		/// <summary>
		/// Needs a ChatClient entry. Any exception requests its closing and returns Failed.
		/// </summary>
		public async Task<SiEPortalChatMessage> SendChatEntryPointAsync(SiEPortalChatEntry entryPoint)
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalChat: SendChatEntryPoint");

			var clientData = getRunningPortalClient(SiEPortalClientType.ChatClient);
			try
			{
                if (clientData == null)
                {
                    SiCPortalLogger.Instance.Error("No client initialized");
                    return SiEPortalChatMessage.Failed;
                }
				// Replays the cached order and 3D model status before starting, so a chat client
				// opened late shows the current state.
				clientData.PortalClient.OrderStatusChanged(orderStatus);
				await clientData.PortalClient.Preview3DModelStatusChangedAsync(modelStatus);

				var success = await clientData.PortalClient.StartAsync(null, userLoginData, entryPoint);
				return success ? SiEPortalChatMessage.Success : SiEPortalChatMessage.Failed;
			}
			catch
			{
                // Clicking the ShutdownButton led to an Exception, so no good Idea to log it
                if (clientData != null)
				{
                    DoRequestClosePortal(clientData.PortalClientId);
				}
				return SiEPortalChatMessage.Failed;
			}
		}

		#endregion

		/// <summary>
		/// Starts the LabProfileServiceClient, which the constructor preloads unless a debugger is
		/// attached. There is no exception handling, so failures propagate to the caller.
		/// </summary>
		public async Task<SiEPortalLabProfileMessage> SendLabProfileEntryPointAsync()
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalChat: SendChatEntryPoint");

			var clientData = getRunningPortalClient(SiEPortalClientType.LabProfileServiceClient);
			var message = SiEPortalLabProfileMessage.Failed;
			if (clientData != null)
			{
				if (await clientData.PortalClient.StartAsync(null, userLoginData, null))
				{
					message = SiEPortalLabProfileMessage.Success;
				}
			}
			return message;
		}

	    /// <summary>
	    /// Every subscription here has a matching unsubscribe in RemoveEventHandlers, and any new
	    /// client event must be added to both. An exception is logged and rethrown, so
	    /// getOrCreatePortalClient's inner catch returns the entry already in the list.
	    /// </summary>
	    public void AddEventHandlers(SiIPortalInterface client)
		{
			SiCPortalLogger.Instance.EnterCall("Start AddEventHandlers");

			try
			{
				client.OnLogPortalEnterCall += OnLogEnterCall;

				client.OnLogPortalLeaveCall += OnLogLeaveCall;

				client.OnLogPortalInfo += OnLogInfo;

				client.OnLogPortalDebug += OnLogDebug;

				client.OnLogPortalWarn += OnLogWarn;

				client.OnLogPortalError += OnLogError;

				client.OnLogPortalFatal += OnLogFatal;

				client.OnLogPortalInfoFormat += OnLogInfoFormat;

				client.OnLogPortalDebugFormat += OnLogDebugFormat;

				client.OnLogPortalWarnFormat += OnLogWarnFormat;

				client.OnLogPortalErrorFormat += OnLogErrorFormat;

				client.OnLogPortalFatalFormat += OnLogFatalFormat;

				client.OnWorkIndicatorStatusChanged += WorkIndicatorStatusChanged;

				client.AddUpdateToInstall += this.OnAddUpdateToInstall;

				client.OnStepMenuAction += StepMenuAction;

				client.SetPortalConfigBool += SetConfigBool;

				client.SetPortalConfigInt += SetConfigInt;

				client.SetPortalConfigString += SetConfigString;

				client.GetPortalConfigBool += GetConfigBool;

				client.GetPortalConfigInt += GetConfigInt;

				client.GetPortalConfigString += GetConfigString;

				client.RequestPortalVisibility += OnRequestPortalVisibilityAsync;

				client.UserLoggedIn += OnUserLoggedInAsync;

				client.UserLoggedOut += OnUserLoggedOut;

				client.ClosePortal += OnClosePortal;

				client.PortalCloseRequest += OnPortalCloseRequestAsync;

				client.WorkstationMessage += OnWorkstationMessage;

				client.SetDateTime += DoSendDateTimeResponse;

				client.SetLabProfileData += DoSendLabProfileResponse;

				client.ShowOrder += OnShowOrderAsync;

				client.SetPortalClientResources += OnSetPortalClientResources;

				client.RestartPortal += DoRestartPortalAsync;

				client.NewOrderCreated += OnNewOrderCreatedAsync;

				client.EditDockIcon += OnEditDockIcon;

				client.OpenCaseFile += OnOpenCaseFile;

				client.Request3DModelVisibility += OnRequest3DModelVisibility;

				client.UnreadMessages += OnUnreadMessagesReceived;

				client.CloseCase += OnCloseCase;

                client.ChangeOrderStatus += OnChangeOrderStatus;

				client.RequestCurrentCaseStatus += OnRequestCurrentCaseStatus;

				client.RequestCurrentCaseInfo += OnRequestCurrentCaseInfo;

				client.EnableShowOrder += OnEnableShowOrderAsync;

                client.RequestEnableShowOrderFlag += OnRequestShowOrderFlag;

                client.CaseFileUploaded += DoSendCaseFileUploaded;
			}
			catch (Exception)
			{
				SiCPortalLogger.Instance.Error("Could initiate all EventHandlers");
				// Rethrown after logging so the creating code sees that wiring did not complete.
				throw;
			}

			SiCPortalLogger.Instance.LeaveCall("Start AddEventHandlers");
		}

		// SIPortalController -> PortalClient
	    public void RemoveEventHandlers(SiIPortalInterface client)
		{
			// A null client throws at the first unsubscribe. The exception is logged and not
			// rethrown, so RemovePortalClient still removes the entry and continues.
			try
			{
				SiCPortalLogger.Instance.EnterCall("Start RemoveEventHandlers");

				client.OnLogPortalEnterCall -= OnLogEnterCall;

				client.OnLogPortalLeaveCall -= OnLogLeaveCall;

				client.OnLogPortalInfo -= OnLogInfo;

				client.OnLogPortalDebug -= OnLogDebug;

				client.OnLogPortalWarn -= OnLogWarn;

				client.OnLogPortalError -= OnLogError;

				client.OnLogPortalFatal -= OnLogFatal;

				client.OnLogPortalInfoFormat -= OnLogInfoFormat;

				client.OnLogPortalDebugFormat -= OnLogDebugFormat;

				client.OnLogPortalWarnFormat -= OnLogWarnFormat;

				client.OnLogPortalErrorFormat -= OnLogErrorFormat;

				client.OnLogPortalFatalFormat -= OnLogFatalFormat;

				client.OnWorkIndicatorStatusChanged -= WorkIndicatorStatusChanged;

				client.AddUpdateToInstall -= this.OnAddUpdateToInstall;

				client.OnStepMenuAction -= StepMenuAction;

				client.SetPortalConfigBool -= SetConfigBool;

				client.SetPortalConfigInt -= SetConfigInt;

				client.SetPortalConfigString -= SetConfigString;

				client.GetPortalConfigBool -= GetConfigBool;

				client.GetPortalConfigInt -= GetConfigInt;

				client.GetPortalConfigString -= GetConfigString;

				client.RequestPortalVisibility -= OnRequestPortalVisibilityAsync;

				client.UserLoggedIn -= OnUserLoggedInAsync;

				client.UserLoggedOut -= OnUserLoggedOut;

				client.ClosePortal -= OnClosePortal;

				client.PortalCloseRequest -= OnPortalCloseRequestAsync;

				client.WorkstationMessage -= OnWorkstationMessage;

				client.SetDateTime -= DoSendDateTimeResponse;

				client.SetLabProfileData -= DoSendLabProfileResponse;

				client.ShowOrder -= OnShowOrderAsync;

				client.SetPortalClientResources -= OnSetPortalClientResources;

				client.RestartPortal -= DoRestartPortalAsync;

				client.NewOrderCreated -= OnNewOrderCreatedAsync;

				client.EditDockIcon -= OnEditDockIcon;

				client.OpenCaseFile -= OnOpenCaseFile;

				client.Request3DModelVisibility -= OnRequest3DModelVisibility;

				client.UnreadMessages -= OnUnreadMessagesReceived;

				client.CloseCase -= OnCloseCase;

				client.ChangeOrderStatus -= OnChangeOrderStatus;

				client.RequestCurrentCaseStatus -= OnRequestCurrentCaseStatus;

				client.RequestCurrentCaseInfo -= OnRequestCurrentCaseInfo;

				client.EnableShowOrder -= OnEnableShowOrderAsync;

                client.RequestEnableShowOrderFlag -= OnRequestShowOrderFlag;

                client.CaseFileUploaded -= DoSendCaseFileUploaded;

            }
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Error(ex);
			}

			SiCPortalLogger.Instance.LeaveCall("Start RemoveEventHandlers");
		}

		/// <summary>
		/// Binds a public instance method of the client, found by name through reflection, to
		/// delegateToBind. CreateDelegate is told to throw on a signature mismatch. That exception,
		/// or GetMethod's ambiguity error on overloads, is logged and leaves delegateToBind
		/// unchanged.
		/// </summary>
		public void AddPortalClientDelegate(string methodName, ref Delegate delegateToBind, Type delegateType, object portalClient)
		{
			try
			{
				var mi = portalClient.GetType().GetMethod(methodName);
				if (mi != null)
				{
					delegateToBind = Delegate.CreateDelegate(delegateType, portalClient, mi, true);
				}
				else 
				{
					SiCPortalLogger.Instance.Error("Problem with Delegate " + methodName);
				}
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Error(ex);
			}
		}

		/// <summary>
		/// Rebuilds the same delegate the way AddPortalClientDelegate does. RemoveAll then strips
		/// every invocation-list entry equal to it, matched by target and method. Unlike the add
		/// method, exceptions here are not caught.
		/// </summary>
		public void RemovePortalClientDelegate(string methodName, ref Delegate delegateToRemove, Type delegateType, object portalClient)
		{
			if (portalClient != null)
			{
				var mi = portalClient.GetType().GetMethod(methodName);
				if (mi != null)
				{
					var clientDelegate = Delegate.CreateDelegate(delegateType, portalClient, mi, true);
					delegateToRemove = Delegate.RemoveAll(delegateToRemove, clientDelegate);
				}
			}
		}

		/// <summary>
		/// Returns the id of the first entry of that type, or null when none exists.
		/// </summary>
		public string GetPortalClientId(SiEPortalClientType clientType)
		{
            string clientId = null;
			if (portalClientList.Count > 0)
			{
                foreach (var client in portalClientList)
                {
                    if (client.ClientType == clientType)
                    {
                        clientId = client.PortalClientId;
                        break;
                    }
                }
			}
			return clientId;
		}

		public event Action<SiCPortalLoggedIn> OnSendUserLoggedInMessage;
		/// <summary>
		/// Raised only with a subscriber. The message is logged on entry and on exit.
		/// </summary>
		public void DoSendPortalLoggedInMessage(SiCPortalLoggedIn message)
		{
			SiCPortalLogger.Instance.EnterCall("Start to Core: OnSendUserLoggedInMessage " + message);
			OnSendUserLoggedInMessage?.Invoke(message);
			SiCPortalLogger.Instance.LeaveCall("End to Core: OnSendUserLoggedInMessage " + message);
		}

	    /// <summary>
	    /// Runs only for login data that differs from the cached data. A failed login is reported
	    /// to the host but not cached. On success every other client that is not yet logged in is
	    /// logged in one after another, and chat clients are logged in again even when already
	    /// logged in.
	    /// </summary>
	    public async Task OnUserLoggedInAsync(SiCPortalUserLoginData loginData, SiEPortalClientType clientType)
		{
			if (loginData != null)
			{
				if (userLoginData == null || !userLoginData.Equals(loginData))
				{
					var msg = new SiCPortalLoggedIn();
					msg.bSuccess = loginData.Success;
					msg.sErrorMessage = loginData.ErrorMessage;
					if (loginData.Success)
					{
						userLoginData = loginData;
						msg.sCredentialsBlob = loginData.createCredentialsBlob(1);

						foreach (SiCPortalClientData client in portalClientList)
						{
							// The calling type is skipped because it is already logged in.
							// CaseInfo entries are skipped because the ones made by
							// initializePortalClientAssembly have no PortalClient.
							if (client.ClientType != clientType && client.ClientType != SiEPortalClientType.CaseInfoClient && (!client.PortalClient.IsClientLoggedIn() || client.ClientType == SiEPortalClientType.ChatClient) )
							{
								await client.PortalClient.DoUserLoginAsync(loginData, true);
							}
						}
					}
					// Sent for failed logins too, in which case sCredentialsBlob stays unset.
					DoSendPortalLoggedInMessage(msg);
				}
			}
		}

		/// <summary>
		/// The close is sent to the host tagged with the CaseInfo client's id. Without a CaseInfo
		/// entry only the log line remains.
		/// </summary>
		public void OnCloseCase(SiEPortalClientType clientType)
		{
            SiCPortalLogger.Instance.Info(String.Format("PortalClient of type {0} requested to close the opened case", clientType));
            var client = getRunningPortalClient(SiEPortalClientType.CaseInfoClient);
			if (client != null)
				DoSendCaseInfoResponse(SiEPortalCaseInfoMessage.CloseCase, client.PortalClientId);
		}

		public SiEPortalCaseStatus OnRequestCurrentCaseStatus()
		{
			return caseStatus;
		}

		/// <summary>
		/// Sends the request tagged with the CaseInfo client's id, or does nothing when no CaseInfo
		/// entry exists.
		/// </summary>
		public void OnRequestCurrentCaseInfo()
		{
			var client = getRunningPortalClient(SiEPortalClientType.CaseInfoClient);
			if (client != null)
				DoSendCaseInfoResponse(SiEPortalCaseInfoMessage.GetCaseInfo, client.PortalClientId);
		}

	    public bool OnRequestShowOrderFlag()
	    {
	        return this.showOrderEnabled;
	    }

	    /// <summary>
	    /// The flag is cached for RequestEnableShowOrderFlag queries from any client and pushed to
	    /// a running chat client.
	    /// </summary>
	    public async Task OnEnableShowOrderAsync(bool showOrderEnabled)
        {
            this.showOrderEnabled = showOrderEnabled;
            var client = getRunningPortalClient(SiEPortalClientType.ChatClient);
            if (client != null)
            {
                await client.PortalClient.SetShowOrderFlagAsync(this.showOrderEnabled);
            }
        }

        /// <summary>
        /// Cached even with no chat client, because SendChatEntryPointAsync replays it when a chat
        /// client starts.
        /// </summary>
        public void OnChangeOrderStatus(SiEPortalOrderStatus status)
		{
			orderStatus = status;
			var client = getRunningPortalClient(SiEPortalClientType.ChatClient);
			if (client != null)
				client.PortalClient.OrderStatusChanged(status);
		}

		public event Action<SiCPortalLoggedOut> OnSendUserLoggedOutMessage;
		public void DoSendPortalLoggedOutMessage(SiCPortalLoggedOut message)
		{
			SiCPortalLogger.Instance.EnterCall("Start to Core: OnSendUserLoggedOutMessage " + message);
			OnSendUserLoggedOutMessage?.Invoke(message);
			SiCPortalLogger.Instance.LeaveCall("End to Core: OnSendUserLoggedOutMessage " + message);
		}

		/// <summary>
		/// Ignored when nobody is logged in. A failed logout is still reported but keeps the cached
		/// login.
		/// </summary>
		public void OnUserLoggedOut(SiCPortalLoggedOut msg)
		{
			if (userLoginData != null)
			{
				if (msg.bSuccess)
					userLoginData = null;

				DoSendPortalLoggedOutMessage(msg);
			}
		}

		/// <summary>
		/// Host handler that actually shows or hides a client window. Without it,
		/// OnRequestPortalVisibilityAsync does nothing at all.
		/// </summary>
		public event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestVisibility;
		/// <summary>
		/// Needs both a host subscriber and a client of the type. It marks the client as in the
		/// background for either mode, and that flag stays set until initializePortalClientAssembly
		/// or OnClosePortal clears it.
		/// </summary>
		public async Task OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode mode, SiEPortalClientType clientType)
		{
			if (RequestVisibility != null)
			{
				var clientData = getRunningPortalClient(clientType);
				if (clientData != null)
				{
					clientData.IsInBackground = true;

					await RequestVisibility(mode, clientType);
                    // If it is a window which doesn't handle other client's request, then destroy it.
				    if (mode == SiEPortalVisibilityMode.Minimized && clientType != SiEPortalClientType.ChatClient)
                    {
                        DoRequestClosePortal(clientData.PortalClientId);
                    }
				}
			}
		}

		/// <summary>
		/// Releases the manager's reference to the loaded assembly and queues the update data.
		/// AssemblyManager must exist, so a client must already have been created.
		/// </summary>
		public void OnAddUpdateToInstall(byte[] rawData, string filePath)
		{
		    AssemblyManager.UsedAssembly = null;
            PortalClientUpdates.Add(new PortalClientUpdate() { FilePath = filePath, RawData = rawData });
		}

        public void OnSetPortalClientResources(ResourceDictionary resourceDict)
        {
            SiCPortalLogger.Instance.EnterCall("Start SetPortalClientResources");

			// A dictionary without Source cannot be checked for duplicates, so it is rejected with
			// a warning.
			if (resourceDict != null && resourceDict.Source != null)
			{
				bool alreadyAdded = false;
	            foreach (Uri addedResource in addedResources)
				{
					if (addedResource.Equals(resourceDict.Source))
					{
						alreadyAdded = true;
						break;
					}
				}
				// Merged into the application-wide resources at most once per Source Uri.
				if (!alreadyAdded)
				{
					addedResources.Add(resourceDict.Source);
					Application.Current.Resources.MergedDictionaries.Add(resourceDict);
				}
			}
			else
			{
				SiCPortalLogger.Instance.Warn("Empty ResourceDictionary received from PortalClient");
			}

            SiCPortalLogger.Instance.LeaveCall("Start SetPortalClientResources");
        }

	    /// <summary>
	    /// Forwards the new order to every client that has a PortalClient, including the one that
	    /// created it, one after another.
	    /// </summary>
	    public async Task OnNewOrderCreatedAsync(object order, SiEPortalClientType clientType)
		{
			SiCPortalLogger.Instance.EnterCall("NewOrderCreated");

			foreach (var curClient in portalClientList)
			{
				if (curClient.PortalClient != null)
				{
					await curClient.PortalClient.AddNewOrderAsync(order);
				}
			}

			SiCPortalLogger.Instance.LeaveCall("NewOrderCreated");

		}

		/// <summary>
		/// Sends PortalCmdClientClosed through DoSendControlResponse. Without a host subscriber
		/// that call falls back to DoClosePortal.
		/// </summary>
		public void DoRequestClosePortal(string portalClientId)
		{
			SiCPortalLogger.Instance.EnterCall("Start RequestClosePortal");
			DoSendControlResponse(SiEPortalControlMessage.PortalCmdClientClosed, portalClientId);
			SiCPortalLogger.Instance.LeaveCall("End RequestClosePortal");
		}

		/// <summary>
		/// Host action that closes the portal. DoClosePortal prefers it over the control-response
		/// route.
		/// </summary>
		public event Action ClosePortal;
		/// <summary>
		/// Returns true when ClosePortal ran, or when the close request was sent through
		/// OnSendControlResponse. This path cannot loop: it needs a subscriber, so
		/// DoSendControlResponse raises the event instead of calling back here.
		/// </summary>
		public bool DoClosePortal(string portalClientId)
		{
			bool retVal = false;
			if (ClosePortal != null)
			{
				try
				{
					ClosePortal();
					retVal = true;
				}
				catch 
				{
					// When ClosePortal threw on a non-dispatcher thread, it is raised again
					// asynchronously on the dispatcher thread. retVal still stays false.
					if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
					{
						Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
															{
																ClosePortal();
															}
																						  ));
					}
				}
			}
			else if (OnSendControlResponse != null)
			{
				// With no ClosePortal subscriber, the close request goes to DoSendControlResponse.
				// With neither event subscribed nothing closes the portal, and false is returned.
				DoRequestClosePortal(portalClientId);
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Minimizes the client, which for non-chat types also sends a close request, and removes
		/// it from the list. The same type is then recreated through Initialize with the old
		/// ControlData and EnvironmentData and started again. The local clientData still refers to
		/// the removed entry.
		/// </summary>
		public async Task DoRestartPortalAsync(SiEPortalClientType clientType)
		{
			var clientData = getRunningPortalClient(clientType);
			if (clientData != null)
			{
				// Backup constructor parameters
				var currentGuiContainer = clientData.GuiControl;

				// hide externalClient while it is still in the list
				await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Minimized, clientData.ClientType);

				// RemovePortalClient unhooks the handlers a second time, but removing delegates
				// that are no longer subscribed has no effect.
				RemoveEventHandlers(clientData.PortalClient);

				// PortalClient is nulled after RemovePortalClient has called CleanUp on it.
				RemovePortalClient(clientData.ClientType);
				clientData.PortalClient = null;

				// Initialize it with the same Parameters as the last time
				Initialize(clientData.ControlData, clientData.EnvironmentData, currentGuiContainer);

				// PortalClient restarts with the stored order. The other types start with empty
				// entry objects, and any other type throws after the new client was already
				// initialized.
				switch (clientType)
				{
					case SiEPortalClientType.PortalClient:
						await CreateOrderAsync(clientData.Order);
						break;
					case SiEPortalClientType.DoctorClient:
						await SendConfigurationEntryPointAsync(new SiEPortalConfigurationEntry());
						break;
					case SiEPortalClientType.InLabClient:
						await DoSendReceiveOrderAsync(new SiCPortalReceiveOrder());
						break;
					case SiEPortalClientType.ChatClient:
						await SendChatEntryPointAsync(new SiEPortalChatEntry());
						break;
					default:
						throw new ArgumentOutOfRangeException("clientType");
				}
				// Looked up by type, so this maximizes the newly created client, not the removed
				// one.
				await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Maximized, clientData.ClientType);
				SiCPortalLogger.Instance.LeaveCall("Start RestartPortal");
			}
			else
			{
				SiCPortalLogger.Instance.Warn("DoRestartPortal: Client not found");
			}
			SiCPortalLogger.Instance.EnterCall("Start RestartPortal");
		}

		/// <summary>
		/// Reads the whole source into memory and writes it with FileMode.Create, which creates the
		/// destination or truncates it. A missing source or a locked destination is logged and
		/// returns false.
		/// </summary>
		public bool InstallClientUpdate(string sourceFilePath, string destinationFilePath)
		{
			SiCPortalLogger.Instance.EnterCall("Start InstallClientUpdate");
			bool ret = true;
			try
			{
				Byte[] bytes = File.ReadAllBytes(sourceFilePath);
				using (var fs = new FileStream(destinationFilePath, FileMode.Create, FileAccess.ReadWrite))
				{
					fs.Write(bytes, 0, bytes.Length);
					fs.Close();
				}
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Error(ex);
				ret = false;
			}
			SiCPortalLogger.Instance.LeaveCall("Start InstallClientUpdates");

			return ret;
		}

		// Delegates PortalClient -to- Core

		public event Action<SiEPortalControlMessage, string> OnSendControlResponse;
		/// <summary>
		/// Without a host subscriber, close and restart messages fall back to DoClosePortal. Every
		/// other message is then dropped.
		/// </summary>
		public void DoSendControlResponse(SiEPortalControlMessage state, string portalClientId)
		{
			SiCPortalLogger.Instance.EnterCall("DoSendControlResponse "+ state);
			if (OnSendControlResponse != null)
			{
				OnSendControlResponse(state, portalClientId);
			}
			else if (state == SiEPortalControlMessage.PortalCmdClientClosed || state == SiEPortalControlMessage.PortalCmdClientRestart)
			{
				DoClosePortal(portalClientId);
			}
			SiCPortalLogger.Instance.LeaveCall("DoSendControlResponse " + state);
		}

		public event Action<SiEPortalOrderMessage, string> OnSendOrderResponse;
		/// <summary>
		/// Like the other Do*Response forwarders below, this raises the event only when the host
		/// subscribed. Otherwise the message is dropped without a log entry.
		/// </summary>
		public void DoSendOrderResponse(SiEPortalOrderMessage state, string portalClientId)
		{
			SiCPortalLogger.Instance.EnterCall("DoSendOrderResponse " + state);
			if (OnSendOrderResponse != null)
			{
				OnSendOrderResponse(state, portalClientId);
			}
			SiCPortalLogger.Instance.LeaveCall("DoSendOrderResponse " + state);
		}

		public event Action<SiEPortalReceiveOrderMessage, string> OnSendReceiveOrderResponse;
		public void DoSendReceiveOrderResponse(SiEPortalReceiveOrderMessage state, string portalClientId)
		{
			SiCPortalLogger.Instance.EnterCall("DoSendReceiveOrderResponse " + state);
			if (OnSendReceiveOrderResponse != null)
			{
				OnSendReceiveOrderResponse(state, portalClientId);
			}
			SiCPortalLogger.Instance.LeaveCall("DoSendReceiveOrderResponse " + state);
		}

		public event Action<SiEPortalConfigurationMessage, string> OnSendConfigurationResponse;
		public void DoSendConfigurationResponse(SiEPortalConfigurationMessage state, string portalClientId)
		{
			if (OnSendConfigurationResponse != null)
			{
				OnSendConfigurationResponse(state, portalClientId);
			}
		}

		public event Action<SiEPortalChatMessage> OnSendChatResponse;
		public void DoSendChatResponse(SiEPortalChatMessage state)
		{
		    if (OnSendChatResponse != null)
			{
				OnSendChatResponse(state);
			}
		}

        public event Action<SiEPortalCaseInfoMessage, string> OnSendCaseInfoResponse;
        public void DoSendCaseInfoResponse(SiEPortalCaseInfoMessage state, string portalClientId)
        {
            if (OnSendCaseInfoResponse != null)
            {
                OnSendCaseInfoResponse(state, portalClientId);
            }
        }

        public event Action<SiEPortalDateTimeMessage, SiCPortalDateTimeData> OnSendDateTimeResponse;
		/// <summary>
		/// Hooked to each client's SetDateTime event, so replies to DoSendDateTime reach the host
		/// here.
		/// </summary>
		public void DoSendDateTimeResponse(SiEPortalDateTimeMessage state, SiCPortalDateTimeData dateTimeUtc)
		{
		    if (OnSendDateTimeResponse != null)
			{
				OnSendDateTimeResponse(state, dateTimeUtc);
			}
		}

		public event Action<SiEPortalLabProfileMessage, SiCPortalLabProfileData> OnSendLabProfileResponse;
		/// <summary>
		/// Hooked to each client's SetLabProfileData event.
		/// </summary>
		public void DoSendLabProfileResponse(SiEPortalLabProfileMessage msg, SiCPortalLabProfileData data)
		{
		    if (OnSendLabProfileResponse != null)
			{
				OnSendLabProfileResponse(msg, data);
			}
		}

        public event Action<SiePortalCaseFileUploadResult, string> OnSendCaseFileUploaded;
        /// <summary>
        /// Hooked to each client's CaseFileUploaded event.
        /// </summary>
        public void DoSendCaseFileUploaded(SiePortalCaseFileUploadResult state, string errorMessage)
        {
            if (OnSendCaseFileUploaded != null)
            {
                OnSendCaseFileUploaded(state, errorMessage);
            }
        }

		/// <summary>
		/// Maps the dialog result onto msgData.eResult. None counts as Ok, and unlisted values
		/// leave eResult unchanged.
		/// </summary>
		public static void ConvertMessageWindowsToCerec(SiSPortalMessageBoxData msgData, MessageBoxResult msgResult)
		{
			try
			{
				switch (msgResult)
				{
					case MessageBoxResult.Cancel:
						msgData.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.Cancel;
						break;
					case MessageBoxResult.No:
						msgData.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.No;
						break;
					case MessageBoxResult.None:
						msgData.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.Ok;
						break;
					case MessageBoxResult.OK:
						msgData.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.Ok;
						break;
					case MessageBoxResult.Yes:
						msgData.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.Yes;
						break;
					default:
						break;
				}
			}
			catch
			{
				// An exception while mapping sets the result to Ok.
				msgData.eResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.Ok;
			}
		}

		public event Action<SiSPortalMessageBoxData, Delegate> OnShowMessageBox;
		/// <summary>
		/// The host handler gets the callback and answers whenever it likes. Without a host handler
		/// a blocking message box is shown here, and it answers before this method returns.
		/// </summary>
		public void OnWorkstationMessage(SiSPortalMessageBoxData msgData, Delegate returnMessageResult)
		{
			if (OnShowMessageBox != null)
			{
				OnShowMessageBox(msgData, returnMessageResult);
			}
            else
            {
                // askUserToClose depends on this path answering synchronously.
                showWindowsMessageBox(msgData, returnMessageResult);
            }
        }

        /// <summary>
        /// This method displays a Windows message box
        /// </summary>
        /// <param name="msgData"></param>
        /// <param name="returnMessageResult"></param>
        private void showWindowsMessageBox(SiSPortalMessageBoxData msgData, Delegate returnMessageResult)
        {
            // Dialog types without their own case, such as Error, get a single OK button.
            MessageBoxButton selection;
            switch (msgData.eType)
            {
                case SiSPortalMessageBoxData.EPortalMessageBoxType.OkayCancel:
                    selection = MessageBoxButton.OKCancel;
                    break;
                case SiSPortalMessageBoxData.EPortalMessageBoxType.YesNo:
                    selection = MessageBoxButton.YesNo;
                    break;
                // Shown with Yes and No, so askUserToClose reads Yes as consent to close.
                case SiSPortalMessageBoxData.EPortalMessageBoxType.CancelDownload:
                    selection = MessageBoxButton.YesNo;
                    break;
                case SiSPortalMessageBoxData.EPortalMessageBoxType.YesNoCancel:
                    selection = MessageBoxButton.YesNoCancel;
                    break;
                case SiSPortalMessageBoxData.EPortalMessageBoxType.OK:
                    selection = MessageBoxButton.OK;
                    break;
                default:
                    selection = MessageBoxButton.OK;
                    break;
            }

            // in case of a client side error 
            if (msgData.eType == SiSPortalMessageBoxData.EPortalMessageBoxType.Error)
            {
                // Error messages get a blank line and a translated hint appended to their text.
                msgData.sText = new System.Text.StringBuilder(msgData.sText)
                    .Append(Environment.NewLine)
                    .Append(Environment.NewLine)
                    .Append(SiCLanguageManager.TranslateString("IDS_Portal_ProblemPersists_Contact", ""))
                    .ToString();
            }

            // Dialog needs a parent window to show up above it - independent of its visibility
            Window parentWindow = null;
            object content = null;
            // Each matching client overwrites content, so the last matching entry in list order
            // supplies the parent.
            foreach (SiCPortalClientData clientData in portalClientList)
            {
                if (clientData.ClientType == SiEPortalClientType.DoctorClient || 
                    clientData.ClientType == SiEPortalClientType.PortalClient ||
                    clientData.ClientType == SiEPortalClientType.InLabClient)
                {
                    content = clientData.PortalClient.GetGuiControl();
                }
            }
            if (content is System.Windows.Controls.Panel)
            {
                parentWindow = Window.GetWindow(content as System.Windows.Controls.Panel );
                // The owner of that client's window is preferred, so the dialog sits above the
                // window that hosts it.
                if (parentWindow != null && parentWindow.Owner != null)
                {
                    parentWindow = parentWindow.Owner;
                }
            }

            // Without a parent window the box is shown unowned. Both variants use the warning
            // icon.
            MessageBoxResult result = parentWindow != null ?
                MessageBox.Show(parentWindow, msgData.sText, msgData.sCaption, selection, MessageBoxImage.Warning) :
                MessageBox.Show(msgData.sText, msgData.sCaption, selection, MessageBoxImage.Warning);
            ConvertMessageWindowsToCerec(msgData, result);
            if (returnMessageResult != null)
            {
                // DynamicInvoke passes msgData as the only argument, so the delegate must take
                // exactly one SiSPortalMessageBoxData parameter.
                returnMessageResult.DynamicInvoke(msgData);
            }
        }

		/// <summary>
		/// This and the following log handlers forward client log calls to the shared logger. They
		/// pass on the client's caller member, file and line rather than this method's own.
		/// </summary>
		public void OnLogEnterCall(string methodName, params object[] args)
		{
            SiCPortalLogger.Instance.EnterCall(methodName, args);
		}

		public void OnLogLeaveCall(string methodName, params object[] args)
		{
			SiCPortalLogger.Instance.LeaveCall(methodName, args);
		}

		public void OnLogDebug(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.Debug(logMessage, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogInfo(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.Info(logMessage, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogWarn(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.Warn(logMessage, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogError(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.Error(logMessage, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogFatal(object logMessage, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.Fatal(logMessage, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogDebugFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.DebugFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogInfoFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.InfoFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogWarnFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.WarnFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogErrorFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.ErrorFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
		}

		public void OnLogFatalFormat(object logMessage, object[] args, Exception ex, string callerMember, string callerFile, int callerLineNumber)
		{
			SiCPortalLogger.Instance.FatalFormat(logMessage, args, ex, callerMember, callerFile, callerLineNumber);
		}

		/// <summary>
		/// Host hook for integer settings. When set it fully replaces the registry fallback in
		/// GetConfigInt.
		/// </summary>
		public event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;
		/// <summary>
		/// The host handler wins. Otherwise the value is read from the registry below the current
		/// static basePath and registryConnectPath.
		/// </summary>
		public int GetConfigInt(SiEPortalConfigScope scope, string key, int defaultValue)
		{
			SiCPortalLogger.Instance.EnterCall("Start GetConfigInt "+ key);
			if (GetPortalConfigInt != null)
			{
				SiCPortalLogger.Instance.LeaveCall("Start GetConfigInt " + key);
				return GetPortalConfigInt(scope, key, defaultValue);
			}
			else
			{
				SiCPortalLogger.Instance.LeaveCall("Start GetConfigInt " + key);
				// The scope enum is cast by numeric value to the registry helper's scope.
				return SiCPortalRegistryHelper.GetConfigInt((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
			}
		}

		public event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;
		/// <summary>
		/// Writes go to the host handler when one exists, otherwise to the registry under the
		/// current basePath. The string and bool variants below follow the same rule.
		/// </summary>
		public void SetConfigInt(SiEPortalConfigScope scope, string key, int value)
		{
			SiCPortalLogger.Instance.EnterCall("Start SetConfigInt "+ key);

			if (SetPortalConfigInt != null)
			{
				SetPortalConfigInt(scope, key, value);
			}
			else
			{
				SiCPortalRegistryHelper.SetConfigInt((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, value);
			}

			SiCPortalLogger.Instance.LeaveCall("Start SetConfigInt " + key);
		}

		public event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;

		public string GetConfigString(SiEPortalConfigScope scope, string key, string defaultValue)
		{
			SiCPortalLogger.Instance.EnterCall("Start GetConfigString "+ key);
			if (GetPortalConfigString != null)
			{
				SiCPortalLogger.Instance.LeaveCall("Start GetConfigString " + key);
				return GetPortalConfigString(scope, key, defaultValue);
			}
			else
			{
				SiCPortalLogger.Instance.LeaveCall("Start GetConfigString " + key);
				return SiCPortalRegistryHelper.GetConfigString((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
			}
		}

		public event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;

		public void SetConfigString(SiEPortalConfigScope scope, string key, string value)
		{
			SiCPortalLogger.Instance.EnterCall("Start SetConfigString "+ key);

			if (SetPortalConfigString != null)
			{
				SetPortalConfigString(scope, key, value);
			}
			else
			{
				SiCPortalRegistryHelper.SetConfigString((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, value);
			}

			SiCPortalLogger.Instance.LeaveCall("Start setConfigString " + key);
		}

		public event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;
		public bool GetConfigBool(SiEPortalConfigScope scope, string key, bool defaultValue)
		{
			SiCPortalLogger.Instance.EnterCall("Start GetConfigBool "+ key);
			if (GetPortalConfigBool != null)
			{
				SiCPortalLogger.Instance.LeaveCall("Start GetConfigBool " + key);
				return GetPortalConfigBool(scope, key, defaultValue);
			}
			else
			{
				SiCPortalLogger.Instance.LeaveCall("Start GetConfigBool " + key);
				return SiCPortalRegistryHelper.GetConfigBool((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, defaultValue);
			}
		}

		public event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;
		public void SetConfigBool(SiEPortalConfigScope scope, string key, bool value)
		{
			SiCPortalLogger.Instance.EnterCall("Start SetConfigBool "+ key);

			if (SetPortalConfigBool != null)
			{
				SetPortalConfigBool(scope, key, value);
			}
			else
			{
				SiCPortalRegistryHelper.SetConfigBool((SiCPortalRegistryHelper.SiERegistryScope)scope, registryConnectPath, key, value);
			}

			SiCPortalLogger.Instance.LeaveCall("Start SetConfigBool " + key);
		}

		public event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorChanged;
		/// <summary>
		/// Without a host handler, work-indicator changes go to the step-menu manager.
		/// </summary>
		public void WorkIndicatorStatusChanged(SiCPortalWorkIndicatorMsgData portalWorkIndicatorMsgData)
		{
			if (OnWorkIndicatorChanged != null)
			{
				OnWorkIndicatorChanged(portalWorkIndicatorMsgData);
			}
			else
			{
				SiCPortalStepMenuManager.OnWorkIndicatorStatusChanged(portalWorkIndicatorMsgData);
			}
		}

		public event Action<SiCPortalStepMenuItem> OnStepMenuAction;
		/// <summary>
		/// Without a host handler, step-menu actions go to the step-menu manager.
		/// </summary>
		public void StepMenuAction(SiCPortalStepMenuItem item)
		{
			if (OnStepMenuAction != null)
			{
				OnStepMenuAction(item);
			}
			else
			{
				SiCPortalStepMenuManager.OnStepMenuAction(item);
			}
		}

		// for debugging
		public async Task<bool> DoClientCreateOrderAsync(SiCPortalOrder orderToSend)
		{
			// Unlike CreateOrderAsync, it neither minimizes the chat client nor changes the order
			// status. Exceptions are rethrown after logging.
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoClientCreateOrder" );
			try
			{
				var returnValue = false;
				var clientData = getRunningPortalClient(SiEPortalClientType.PortalClient);
				if (clientData != null)
				{
					var success = await clientData.PortalClient.StartAsync(orderToSend, userLoginData, null);
					if (success)
					{
						clientData.Order = orderToSend;
						returnValue = true;
					}
				}
                else
                {
                    SiCPortalLogger.Instance.Warn("No client initialized");
                }
				return returnValue;
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Error(ex);
				SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoClientCreateOrder");

				throw;
			}
		}

		/// <summary>
		/// The object is unboxed to SiEPortalStepMenuItemFunction, so any other argument throws
		/// InvalidCastException.
		/// </summary>
		private async Task onOwnStepMenuItemFunctionAsync(object obj)
		{
			// Da im StepMenuClient kein GUI zur Verfügung steht muss auch kein MessageBoxresult zurückgeliefert werden
			await DoClientStepMenuItemFunctionAsync((SiEPortalStepMenuItemFunction)obj);
		}

		// OrderStatusClient -> UploadClient
		public event Action<bool?, double?, string> EditDockIcon;
		/// <summary>
		/// The nullable values reach the host unchanged. Without a subscriber the call is only
		/// logged.
		/// </summary>
		public void OnEditDockIcon(bool? enabled, double? progress, string description)
		{
			if (EditDockIcon != null)
				EditDockIcon(enabled, progress, description);
			else
				SiCPortalLogger.Instance.Warn("event EditDockIcon is null");
		}

		public event Action<int> UnreadMessages;
		/// <summary>
		/// Without a subscriber the count is only logged.
		/// </summary>
		public void OnUnreadMessagesReceived(int unreadMessagesCount)
		{
			if (UnreadMessages != null)
				UnreadMessages(unreadMessagesCount);
			else
				SiCPortalLogger.Instance.Warn("event UnreadMessages is null");
		}

        public async Task DoClientStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction)
		{
			// The Contains check skips a step-menu client that RemovePortalClient has already
			// taken out of the list. Exceptions from the client are logged, not rethrown.
			if (stepMenuClient != null && portalClientList.Contains(stepMenuClient))
			{
				try
				{
					await stepMenuClient.PortalClient.DoStepMenuItemFunctionAsync(itemFunction);
				}
				catch (Exception ex)
				{
					SiCPortalLogger.Instance.Error(string.Format("DoStepMenuItemfunction threw an exception {0}", ex));
				}
			}
			else
			{
				SiCPortalLogger.Instance.Warn("DoClientStepMenuItemFunction called with no initialized StepMenuClient");
			}
		}

	    /// <summary>
	    /// The calling client must exist and have ControlData, or this throws before the try. Its
	    /// ControlData is marked update-forbidden in place; a new chat client gets a copy of it.
	    /// </summary>
	    public async Task OnShowOrderAsync(object order, SiEPortalClientType callingClientType, SiEPortalClientType clientType)
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoOpenOrder");

			var callingClientData = getRunningPortalClient(callingClientType);
			var callingControlData = callingClientData.ControlData;
			callingControlData.m_infoConfigGui.m_bUpdateForbidden = true;

			try
			{
				// Copies the caller's product, GUI configuration and id into new control data. The
				// chat branch changes the mode on this copy.
				var controlData = new SiCPortalControlData { m_infoProduct = callingControlData.m_infoProduct, m_infoConfigGui = callingControlData.m_infoConfigGui, m_sPortalClientId = callingControlData.m_sPortalClientId };
				var environmentData = callingClientData.EnvironmentData;
				var clientData = getRunningPortalClient(clientType);
				// A request for a DoctorClient falls back to the PortalClient entry when no
				// DoctorClient exists.
				if (clientData == null && clientType == SiEPortalClientType.DoctorClient)
				{
					clientData = getRunningPortalClient(SiEPortalClientType.PortalClient);
				}

				switch (clientType)
				{
					case SiEPortalClientType.DoctorClient:
					case SiEPortalClientType.InLabClient:
						// With no client, or one in the background, the order is parked and the
						// host is asked to start a new instance. The parked order is passed to
						// StartAsync later by SendConfigurationEntryPointAsync or
						// DoSendReceiveOrderAsync.
						if (clientData == null || clientData.IsInBackground)
						{
							currentClientOrder = order;
							doStartClientInstance();
						}
						else
						{
							// A foreground client opens the order directly, and any parked order
							// is discarded.
							await clientData.PortalClient.OpenOrderAsync(order);
							currentClientOrder = null;
						}
						break;
                    case SiEPortalClientType.ChatClient:
                        controlData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.Chat;
                        // getOrCreatePortalClient reuses an existing chat entry. Unlike
                        // initializePortalClientAssembly, Initialize is then called even if that
                        // client was initialized before.
                        var newClientData = getOrCreatePortalClient(controlData);
                        newClientData.ControlData = controlData;
                        newClientData.EnvironmentData = environmentData;
                        // The GUI container comes from the host's GetGuiControl and is null
                        // without a subscriber.
                        newClientData.PortalClient.Initialize(controlData, environmentData, Guid.Empty, doGetGuiControl(clientType));
                        await newClientData.PortalClient.StartAsync(order, userLoginData, null);
                        // Maximizing goes through OnRequestPortalVisibilityAsync, which also marks
                        // the chat client as in the background.
                        await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Maximized, clientType);
                        break;
                    default:
						SiCPortalLogger.Instance.Warn(string.Format("cannot show order in {0}-Mode", clientType.ToString()));
						break;
				}
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Warn(string.Format("Exception occured sending new Order to a PortalClient instance. \nException: {0}", ex));

			}
			SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoOpenOrder");
		}

		/// <summary>
		/// A 3D model request other than None is first cached and pushed to the chat and InLab
		/// clients. The InLab client then starts with the parked order, if any.
		/// </summary>
		public async Task DoSendReceiveOrderAsync(SiCPortalReceiveOrder receiveOrderData)
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoSendReceiveOrder");

			if (receiveOrderData != null && receiveOrderData.m_eOrderRequest != SiEPortal3DModelStatus.None)
			{
				await Preview3DModelStatusChangedAsync(receiveOrderData.m_eOrderRequest);
			}

			try
			{
				var clientData = getRunningPortalClient(SiEPortalClientType.InLabClient);
				if (clientData != null)
				{
					var chatClient = getRunningPortalClient(SiEPortalClientType.ChatClient);
					if (chatClient != null && userLoginData == null)
					{
						await OnRequestPortalVisibilityAsync(SiEPortalVisibilityMode.Minimized, SiEPortalClientType.ChatClient);
					}
					var success = await clientData.PortalClient.StartAsync(currentClientOrder, userLoginData, receiveOrderData);
					if (success)
					{
						clientData.Order = currentClientOrder as SiCPortalOrder;
					}
				}
				else
				{
					SiCPortalLogger.Instance.Error("No instance of inLab-PortalClient found");
				}
				// The parked order is cleared even when no InLab client exists. It is not cleared
				// when StartAsync throws.
				currentClientOrder = null;
			}
			catch (Exception ex)
			{
				SiCPortalLogger.Instance.Error(ex);
				SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoClientCreateOrder");
				// Rethrown after logging, so DoRestartPortalAsync and other callers see the
				// failure.
				throw;
			}
			SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoSendReceiveOrder");
		}

		/// <summary>
		/// Starts the DateTimeClient without awaiting it. Any reply it raises through SetDateTime
		/// reaches the host through DoSendDateTimeResponse.
		/// </summary>
		public void DoSendDateTime(SiCPortalDateTimeData dateTimeData)
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoSendDateTime");
			var client = getRunningPortalClient(SiEPortalClientType.DateTimeClient);
			if (client != null)
			{
#pragma warning disable 4014
                client.PortalClient.StartAsync(null, null, null);
#pragma warning restore 4014
            }
            else
            {
                SiCPortalLogger.Instance.Warn("no client for dateTimeService initialized");
            }
			SiCPortalLogger.Instance.LeaveCall("Start to PortalClient DoSendDateTime");
		}

		/// <summary>
		/// Stores only the order number from the case info.
		/// </summary>
		public void SendCaseInfo(SiCPortalCaseInfoData caseInfoData)
		{
			SiCPortalLogger.Instance.EnterCall("Start to PortalClient DoSendCaseInfo");
			OrderNumber = caseInfoData.Ordernumber;
			SiCPortalLogger.Instance.LeaveCall("Leave to PortalClient DoSendCaseInfo");
		}

		/// <summary>
		/// Walks the list backwards so removals do not shift entries not yet visited. CaseInfo
		/// entries are dropped outright, and the first logged-in client found is handled last so
		/// that it can log out. Returns true only when the list is empty; a client whose closing
		/// the user declines stays listed.
		/// </summary>
		public async Task<bool> DeleteAllClientsAsync(SiCPortalControlData data)
		{
            SiCPortalClientData loggedInClient = null;

			for (int i = portalClientList.Count - 1; i >= 0; i--)
			{
				var clientData = portalClientList[i];

				if (clientData.ClientType == SiEPortalClientType.CaseInfoClient)
                {
                    portalClientList.RemoveAt(i);
                    continue;
				}

				if (loggedInClient == null && clientData.PortalClient.IsClientLoggedIn())
				{
					loggedInClient = clientData;
					continue;
				}

				// A call with false, false only asks whether closing is possible. The later call
				// with true, true forces the close and disconnects.
				var response = await clientData.PortalClient.RequestToDestroyAsync(false, false);

				// Closing proceeds when the client reports ClosingNowPossible or the user confirms
				// in askUserToClose.
				if (response == SiEPortalRequestToDestroyResponse.ClosingNowPossible)
				{
					await clientData.PortalClient.RequestToDestroyAsync(true, true);
					RemovePortalClient(clientData.ClientType);
				}
				else if (askUserToClose(response))
				{
					await clientData.PortalClient.RequestToDestroyAsync(true, true);
					RemovePortalClient(clientData.ClientType);
				}
			}

            if (loggedInClient != null)
			{
				var response = await loggedInClient.PortalClient.RequestToDestroyAsync(false, false);

				if (response == SiEPortalRequestToDestroyResponse.ClosingNowPossible)
				{
					// The deferred logged-in client logs out before it is destroyed.
					await loggedInClient.PortalClient.DoUserLogoutAsync(false);
					await loggedInClient.PortalClient.RequestToDestroyAsync(true, true);
					RemovePortalClient(loggedInClient.ClientType);
				}
				else if (askUserToClose(response))
				{
					await loggedInClient.PortalClient.DoUserLogoutAsync(false);
					await loggedInClient.PortalClient.RequestToDestroyAsync(true, true);
					RemovePortalClient(loggedInClient.ClientType);
				}

			}

			return portalClientList.Count == 0;
		}


		/// <summary>
		/// Only asks, possibly showing a dialog, and never removes the client. Returns false when
		/// no client of the mode's type exists.
		/// </summary>
		public async Task<bool> CanClientBeDeletedAsync(SiCPortalControlData data)
		{
			var retVal = false;
			var clientType = ConvertClientModeToType(data.m_infoConfigGui.m_ePortalClientModus);
			var clientData = getRunningPortalClient(clientType);
			if (clientData != null && clientData.PortalClient != null)
			{
				var response = await clientData.PortalClient.RequestToDestroyAsync(false, false);


				if (response == SiEPortalRequestToDestroyResponse.ClosingNowPossible || askUserToClose(response))
				{
					retVal = true;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Background clients are skipped entirely. Always returns true, even when nothing was
		/// removed.
		/// </summary>
		public async Task<bool> DeleteClientAsync(SiCPortalControlData data)
		{
			var clientType = ConvertClientModeToType(data.m_infoConfigGui.m_ePortalClientModus);
			var clientData = getRunningPortalClient(clientType);

			if (clientData != null)
			{
				if (!clientData.IsInBackground)
				{
	                // Closing a CaseInfo entry broadcasts Closed and removes it directly, since it
	                // has no PortalClient to clean up.
	                if (clientData.ClientType == SiEPortalClientType.CaseInfoClient)
	                {
	                    CaseStatusChanged(SiEPortalCaseStatus.Closed);
	                    portalClientList.Remove(clientData);
	                }
	                else
					{
						if (clientData.PortalClient.IsClientLoggedIn())
						{
							var isOtherClientLoaded = false;
							// Logout just if user logged out of LabClient.  
							foreach (SiCPortalClientData client in portalClientList)
							{
								if (client.PortalClient != null && client.ClientType != clientType)
								{
									isOtherClientLoaded = true;
									break;
								}
							}
							// The user is logged out only when no other client with a PortalClient
							// remains.
							if (!isOtherClientLoaded)
							{
								await clientData.PortalClient.DoUserLogoutAsync(false);
							}
						}
						RemovePortalClient(clientType);
					}
				}
			}
			else
				SiCPortalLogger.Instance.Warn("trying to delete non existing client of type: " + clientType);

			return true;
		}

		/// <summary>
		/// Shows a YesNo dialog with a translated text chosen by the response, and returns true
		/// only for Yes. Responses without a case get an empty text.
		/// </summary>
		private bool askUserToClose(SiEPortalRequestToDestroyResponse response)
		{
			var msgText = "";
			switch (response)
			{
				case SiEPortalRequestToDestroyResponse.CloseDataDownload:
					msgText = SiCLanguageManager.TranslateString("IDS_Portal_CancelDownloadMessage", "");
					break;
				case SiEPortalRequestToDestroyResponse.CloseDataUpload:
					msgText = SiCLanguageManager.TranslateString("IDS_Portal_CancelUploadMessage", "");
					break;
				case SiEPortalRequestToDestroyResponse.CloseDownloadUpload:
					msgText = SiCLanguageManager.TranslateString("IDS_Portal_CancelDownloadMessage", "");
					break;
				case SiEPortalRequestToDestroyResponse.CloseUploadDownload:
					msgText = SiCLanguageManager.TranslateString("IDS_Portal_CancelUploadMessage", "");
					break;
				case SiEPortalRequestToDestroyResponse.CloseWebShop:
					msgText = SiCLanguageManager.TranslateString("IDS_Portal_CancelCart", "");
					break;
			}

			var closeMessageData = new SiSPortalMessageBoxData();
			closeMessageData.eType = SiSPortalMessageBoxData.EPortalMessageBoxType.CancelDownload;
			closeMessageData.sText = msgText;

			// Stays Cancel when a host handler answers only after OnWorkstationMessage returns, so
			// in that case the method returns false.
			var messageResult = SiSPortalMessageBoxData.EPortalMessageBoxResult.Cancel;

			OnWorkstationMessage(closeMessageData, new Action<SiSPortalMessageBoxData>(x => { messageResult = x.eResult; }));

			return messageResult == SiSPortalMessageBoxData.EPortalMessageBoxResult.Yes;
		}

        public async Task LogoutAllClientsAsync()
        {
            var loggedInClients = portalClientList.FindAll(client => client.PortalClient != null && client.PortalClient.IsClientLoggedIn() );
            if (loggedInClients.Count == 0)
                return;
            // Clients of the three main types are preferred for the close query below. Otherwise
            // the first logged-in client is asked.
            var productParentClients = loggedInClients.FindAll(client =>
            {
                if (client.ClientType == SiEPortalClientType.PortalClient ||
                    client.ClientType == SiEPortalClientType.DoctorClient || client.ClientType == SiEPortalClientType.InLabClient)
                    return true;
                else
                    return false;
            });

            // A single client's answer decides for all. When closing is declined, no client is
            // logged out.
            var response = await (productParentClients.Count > 0 ? productParentClients[0] : loggedInClients[0]).PortalClient.RequestToDestroyAsync(false, false);


            if (response == SiEPortalRequestToDestroyResponse.ClosingNowPossible)
            {
                // Logs out every logged-in client in list order.
                for (int i = 0; i < loggedInClients.Count; i++)
                {
                    await loggedInClients[i].PortalClient.DoUserLogoutAsync(true);
                }
            }
            else if (askUserToClose(response))
            {
                for (int i = 0; i < loggedInClients.Count; i++)
                {
                    await loggedInClients[i].PortalClient.DoUserLogoutAsync(true);
                }
            }
        }

		public event Func<SiEPortalClientType, object> GetGuiControl;
		/// <summary>
		/// Returns null when the host has no GetGuiControl handler.
		/// </summary>
		private object doGetGuiControl(SiEPortalClientType type)
		{
			if (GetGuiControl != null)
				return GetGuiControl(type);
			return null;
		}

		/// <summary>
		/// Asks every other client with a PortalClient, in reverse list order, and collects the
		/// answers. Nothing is removed here, and the calling type is never asked.
		/// </summary>
		public async Task<List<SiEPortalRequestToDestroyResponse>> OnPortalCloseRequestAsync(bool closeForced, bool disconnectFromServer, SiEPortalClientType clientType)
		{
			var retList = new List<SiEPortalRequestToDestroyResponse>();

			for (int i = portalClientList.Count - 1; i >= 0; i--)
			{
				var clientData = portalClientList[i];
				// except calling client
				if (clientData.ClientType != clientType && clientData.PortalClient != null)
				{
					var response = await clientData.PortalClient.RequestToDestroyAsync(closeForced, disconnectFromServer);
					retList.Add(response);
				}
			}
			return retList;
		}

		public void OnClosePortal(SiEPortalClientType clientType)
		{
			var clientData = getRunningPortalClient(clientType);
			if (clientData != null)
			{
				// The client is marked as in the foreground and a minimize is requested without
				// awaiting. This happens only when the host subscribed.
				clientData.IsInBackground = false;
				// Raised only with a host subscriber, and not awaited.
				if (RequestVisibility != null)
					RequestVisibility(SiEPortalVisibilityMode.Minimized, clientType);
				// Closing the InLab client while a model is presented resets the cached 3D model
				// status to None.
				if (clientType == SiEPortalClientType.InLabClient && modelStatus == SiEPortal3DModelStatus.Presented)
				{
					modelStatus = SiEPortal3DModelStatus.None;
				}

				// A chat client is removed here directly. Other types ask the host to close them
				// through DoRequestClosePortal.
				if (clientType == SiEPortalClientType.ChatClient)
				{
					RemovePortalClient(clientType);
				}
				else
				{
					DoRequestClosePortal(clientData.PortalClientId);
				}
			}
			else
			{
				SiCPortalLogger.Instance.Warn("trying to delete non existing PortalClient of Type: " + clientType);
			}
		}

		/// <summary>
		/// Handles only the first entry of the type. Events are unhooked and the entry is unlisted
		/// before CleanUp, so the client cannot reach this controller while it shuts down.
		/// </summary>
		public void RemovePortalClient(SiEPortalClientType clientType)
		{
			var clientData = getRunningPortalClient(clientType);
			if (clientData != null)
			{
				RemoveEventHandlers(clientData.PortalClient);
				portalClientList.Remove(clientData);
				if (clientData.PortalClient != null)
					clientData.PortalClient.CleanUp();
			}
			else
			{
				SiCPortalLogger.Instance.Warn("trying to delete non existing PortalClient of Type: "+clientType);
			}
		}

		public event Action StartClientInstance;
		/// <summary>
		/// Without a subscriber, an order parked by OnShowOrderAsync waits until a later start call
		/// consumes it.
		/// </summary>
		private void doStartClientInstance()
		{
			if (StartClientInstance != null)
			{
				StartClientInstance();
			}
		}

		/// <summary>
		/// Maps a client mode to the client type used as the list key. Modes without a case are
		/// logged and throw ArgumentOutOfRangeException.
		/// </summary>
		public SiEPortalClientType ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus clientMode)
		{
			SiEPortalClientType retVal;
			switch (clientMode)
			{
				case SiCPortalControlData.SiEPortalClientModus.CaseInfo:
					retVal = SiEPortalClientType.CaseInfoClient;
					break;
				case SiCPortalControlData.SiEPortalClientModus.DateTimeService:
					retVal = SiEPortalClientType.DateTimeClient;
					break;
				// The Doctor mode maps to InLabClient, while Practice below maps to DoctorClient.
				case SiCPortalControlData.SiEPortalClientModus.Doctor:
					retVal = SiEPortalClientType.InLabClient;
					break;
				case SiCPortalControlData.SiEPortalClientModus.PortalClient:
					retVal = SiEPortalClientType.PortalClient;
					break;
				case SiCPortalControlData.SiEPortalClientModus.Practice:
					retVal = SiEPortalClientType.DoctorClient;
					break;
                case SiCPortalControlData.SiEPortalClientModus.Chat:
                    retVal = SiEPortalClientType.ChatClient;
					break;
                case SiCPortalControlData.SiEPortalClientModus.LabProfileService:
			        retVal = SiEPortalClientType.LabProfileServiceClient;
			        break;
				default:
					SiCPortalLogger.Instance.Error(string.Format("Client Mode \"{0}\"not supported", clientMode.ToString()));
					throw new ArgumentOutOfRangeException();
			}
			return retVal;
		}
	}
}
