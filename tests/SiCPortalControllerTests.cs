/*
 * Drives SiCPortalController through its public calls and events and checks what reaches the
 * host's handlers, the log and the disk. Every controller comes from TestSupport.NewController,
 * and log output is read back through LogCapture, which listens on the process-wide Trace
 * listeners. The update test writes a ConnectPortal folder beside the controller's own assembly
 * and deletes it in finally, since constructing a controller reads that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SiCommonPortalController;
using SiCommonPortalInterface;
using SiControls.Manager;
using Xunit;
using static SiCommonPortal.Tests.TestSupport;

namespace SiCommonPortal.Tests
{
    public class SiCPortalControllerTests
    {
        private const string clientDll = "Evvovik.PortalClient.dll";

        /// <summary>
        /// Creates baseFolder/folderName holding one file with the given text and returns the
        /// folder's path.
        /// </summary>
        private static string writeUpdate(string baseFolder, string folderName, string fileName, string content)
        {
            var folder = Path.Combine(baseFolder, folderName);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, fileName), content);
            // The newest update is found by the folders' creation times.
            Thread.Sleep(50);
            return folder;
        }

        [Fact]
        public void Construction_InstallsPendingClientUpdatesFromConnectPortal()
        {
            var baseFolder = Path.Combine(Path.GetDirectoryName(typeof(SiCPortalController).Assembly.Location), "ConnectPortal");
            var allowedUpdates = Path.Combine(baseFolder, "allowedUpdates.txt");
            try
            {
                // Rev1 and Rev2 both carry the main client; the later Rev2 must win and both
                // folders must be consumed. Rev3@1 and Rev3@11 carry numbered plugin files, which
                // the first controller leaves in place.
                var older = writeUpdate(baseFolder, "Rev1", clientDll, "older");
                var newer = writeUpdate(baseFolder, "Rev2", clientDll, "newer");
                var plugin = writeUpdate(baseFolder, "Rev3@1", "Evvovik.PortalClient@1.dll", "plugin");
                var plugin11 = writeUpdate(baseFolder, "Rev3@11", "Evvovik.PortalClient@11.dll", "plugin11");
                // An empty allowedUpdates.txt exists before construction, and the assertions
                // expect construction to remove it.
                File.WriteAllText(allowedUpdates, "");

                NewController("CEREC");

                Assert.Equal("newer", File.ReadAllText(Path.Combine(baseFolder, clientDll)));
                Assert.False(Directory.Exists(older));
                Assert.False(Directory.Exists(newer));
                Assert.True(Directory.Exists(plugin));
                Assert.False(File.Exists(allowedUpdates));

                // This newer update has a user.log recording that it was not approved, so it must
                // be skipped: the installed client keeps the Rev2 text and the folder stays.
                var tried = writeUpdate(baseFolder, "Rev4", clientDll, "tried");
                File.WriteAllText(Path.Combine(tried, "user.log"), "<UpdateApproved>false");

                // A controller built with the other product string installs the plugin updates:
                // both plugin files land beside the main client, and the @1 folder is consumed.
                NewController("Ortho");

                Assert.Equal("newer", File.ReadAllText(Path.Combine(baseFolder, clientDll)));
                Assert.True(Directory.Exists(tried));
                Assert.Equal("plugin", File.ReadAllText(Path.Combine(baseFolder, "Evvovik.PortalClient@1.dll")));
                Assert.False(Directory.Exists(plugin));
                Assert.Equal("plugin11", File.ReadAllText(Path.Combine(baseFolder, "Evvovik.PortalClient@11.dll")));
            }
            finally
            {
                // Removing the whole tree, installed client included, leaves no updates for later
                // constructions to find.
                Directory.Delete(baseFolder, true);
            }
        }

        [Fact]
        public async Task CaseInfoClient_OpensTheCaseAnswersForItAndClosesIt()
        {
            var controller = NewController();
            var responses = new List<string>();
            // Both response events write into one list, so the order of case and control responses
            // is checked together.
            controller.OnSendCaseInfoResponse += (message, id) => responses.Add(message + " " + id);
            controller.OnSendControlResponse += (message, id) => responses.Add(message + " " + id);
            var data = ControlData(SiCPortalControlData.SiEPortalClientModus.CaseInfo, "case-1");

            // The data carries no assembly folder. Initialize still answers NoNewVersion,
            // registers case-1 as the CaseInfo client and reports the case as opened.
            Assert.Equal(SiEPortalControlMessage.NoNewVersion, controller.Initialize(data, new SiCPortalEnvironmentData(), null));
            Assert.Equal(SiEPortalCaseStatus.Opened, controller.OnRequestCurrentCaseStatus());
            Assert.Equal("case-1", controller.GetPortalClientId(SiEPortalClientType.CaseInfoClient));

            // These calls name different client types, yet each response carries the CaseInfo
            // client's id, case-1, in the order the calls were made.
            controller.OnCloseCase(SiEPortalClientType.PortalClient);
            controller.OnRequestCurrentCaseInfo();
            controller.OnClosePortal(SiEPortalClientType.CaseInfoClient);
            Assert.Equal(new[] { "CloseCase case-1", "GetCaseInfo case-1", "PortalCmdClientClosed case-1" }, responses);

            Assert.True(await controller.DeleteClientAsync(data));
            Assert.Equal(SiEPortalCaseStatus.Closed, controller.OnRequestCurrentCaseStatus());
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.CaseInfoClient));
        }

        [Fact]
        public void Initialize_WithMissingClientAssembly_FailsAfterItsRetry()
        {
            var controller = NewController();
            // A fresh empty folder as the download folder means the client DLL is absent.
            var data = ControlData(SiCPortalControlData.SiEPortalClientModus.PortalClient, "portal-1", NewFolder());

            using (var log = new LogCapture())
            {
                Assert.Equal(SiEPortalControlMessage.Failed, controller.Initialize(data, new SiCPortalEnvironmentData(), null));
                // Two "Error File not found" lines show the load was tried once more before
                // Initialize gave up with Failed.
                Assert.Equal(2, log.Lines.Count(line => line.Contains("Error File not found")));
            }
            Assert.Null(controller.GetPortalClientId(SiEPortalClientType.PortalClient));
        }

        [Fact]
        public void ConfigCalls_GoToTheHostsHandlersWhenSubscribed()
        {
            // With no handler subscribed, a config read returns the default it was given.
            Assert.Equal(7, NewController().GetConfigInt(SiEPortalConfigScope.User, "NoSuchValue", 7));

            var controller = NewController();
            var written = new List<string>();
            // Each handler makes its answer recognisable: the int adds one, the string echoes
            // scope, key and default, and the bool inverts the default. The assertions therefore
            // prove that the value comes back from the handler.
            controller.GetPortalConfigInt += (scope, key, defaultValue) => defaultValue + 1;
            controller.GetPortalConfigString += (scope, key, defaultValue) => scope + " " + key + " " + defaultValue;
            controller.GetPortalConfigBool += (scope, key, defaultValue) => !defaultValue;
            controller.SetPortalConfigInt += (scope, key, value) => written.Add(scope + " " + key + " " + value);
            controller.SetPortalConfigString += (scope, key, value) => written.Add(scope + " " + key + " " + value);
            controller.SetPortalConfigBool += (scope, key, value) => written.Add(scope + " " + key + " " + value);

            Assert.Equal(6, controller.GetConfigInt(SiEPortalConfigScope.User, "a", 5));
            Assert.Equal("System b x", controller.GetConfigString(SiEPortalConfigScope.System, "b", "x"));
            Assert.True(controller.GetConfigBool(SiEPortalConfigScope.User, "c", false));
            controller.SetConfigInt(SiEPortalConfigScope.User, "a", 1);
            controller.SetConfigString(SiEPortalConfigScope.System, "b", "y");
            controller.SetConfigBool(SiEPortalConfigScope.User, "c", true);
            // Setters pass scope, key and value through unchanged and in call order; the bool true
            // prints as True.
            Assert.Equal(new[] { "User a 1", "System b y", "User c True" }, written);
        }

        [Fact]
        public void ClientLogCalls_AreFormattedByThePortalLogger()
        {
            var controller = NewController();
            using (var log = new LogCapture())
            {
                // EnterCall joins its parameters with '|', and the null in the middle becomes an
                // empty field, so 3, null, "a" gives "3||a".
                controller.OnLogEnterCall("Open", 3, null, "a");
                controller.OnLogInfoFormat("{0} of {1}", new object[] { 1, 2 }, null, "Member", "File.cs", 7);
                // A format with no placeholders and null arguments must still be logged as its
                // plain text.
                controller.OnLogDebugFormat("no placeholders", null, null, "Member", "File.cs", 8);
                // The error entry puts the exception's message on a new line after the text.
                controller.OnLogError("failed", new InvalidOperationException("boom"), "Member", "File.cs", 9);

                Assert.Contains(log.Lines, line => line.Contains("EnterCall: Open with Params 3||a"));
                Assert.Contains(log.Lines, line => line.Contains("1 of 2") && line.Contains("Member"));
                Assert.Contains(log.Lines, line => line.Contains("no placeholders"));
                Assert.Contains(log.Lines, line => line.Contains("failed" + Environment.NewLine + "boom"));
            }
        }

        [Fact]
        public async Task StepMenuCalls_GoToTheHostWhenSubscribedElseToTheStepMenuManager()
        {
            var controller = NewController();
            var item = new SiCPortalStepMenuItem();
            var indicator = new SiCPortalWorkIndicatorMsgData();
            // With no host subscribed, both calls fall back to SiCPortalStepMenuManager, which
            // stores the last item and indicator.
            controller.StepMenuAction(item);
            controller.WorkIndicatorStatusChanged(indicator);
            Assert.Same(item, SiCPortalStepMenuManager.LastStepMenuItem);
            Assert.Same(indicator, SiCPortalStepMenuManager.LastWorkIndicatorMsgData);

            var hostReceived = new List<object>();
            // Once the host subscribes, it receives both values in call order, and the manager
            // keeps the values it had before.
            controller.OnStepMenuAction += hostReceived.Add;
            controller.OnWorkIndicatorChanged += hostReceived.Add;
            var hostItem = new SiCPortalStepMenuItem();
            var hostIndicator = new SiCPortalWorkIndicatorMsgData();
            controller.StepMenuAction(hostItem);
            controller.WorkIndicatorStatusChanged(hostIndicator);
            Assert.Equal(new object[] { hostItem, hostIndicator }, hostReceived);
            Assert.Same(item, SiCPortalStepMenuManager.LastStepMenuItem);
            Assert.Same(indicator, SiCPortalStepMenuManager.LastWorkIndicatorMsgData);

            using (var log = new LogCapture())
            {
                // No step menu client was initialised, so the call only logs that and returns.
                await controller.DoClientStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction.StartDragObject);
                Assert.Contains(log.Lines, line => line.Contains("no initialized StepMenuClient"));
            }
        }

        [Fact]
        public void WorkstationMessage_GoesToTheHostsMessageBox()
        {
            var controller = NewController();
            var received = new List<object>();
            // The handler records both the message data and the result callback, to show that each
            // reaches the host as given.
            controller.OnShowMessageBox += (box, returnResult) => { received.Add(box); received.Add(returnResult); };
            var message = new SiSPortalMessageBoxData { sText = "text" };
            Action<SiSPortalMessageBoxData> onResult = x => { };

            controller.OnWorkstationMessage(message, onResult);

            Assert.Equal(new object[] { message, onResult }, received);
        }

        [Fact]
        public void ConvertClientModeToType_MapsDoctorAndPracticeCrosswiseAndRejectsUnlistedModes()
        {
            var controller = NewController();
            // Doctor maps to InLabClient and Practice to DoctorClient; an unlisted value such as
            // 99 throws ArgumentOutOfRangeException.
            Assert.Equal(SiEPortalClientType.InLabClient, controller.ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus.Doctor));
            Assert.Equal(SiEPortalClientType.DoctorClient, controller.ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus.Practice));
            Assert.Throws<ArgumentOutOfRangeException>(() => controller.ConvertClientModeToType((SiCPortalControlData.SiEPortalClientModus)99));
        }
    }
}
