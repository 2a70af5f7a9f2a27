/*
 * Main checks that exactly one argument was given and then runs runAsync synchronously. runAsync
 * attaches console handlers to all four controller events before any Initialize call, so responses
 * raised during initialization are printed. It then starts a CaseInfo client with no assembly
 * folder, followed by a PortalClient whose folder is ConnectPortal. Finally it places an empty
 * order and deletes the clients using the portal's control data.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SiCommonPortalController;
using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;

namespace SiCommonPortalExample
{
    /// <summary>
    /// A short host: it builds a portal controller for the product named on the command line,
    /// opens a case, and places an order through the portal client in the ConnectPortal folder
    /// beside it.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SiCommonPortalExample.exe <product name>");
                // Exit code 2 marks a usage error, and 0 is returned after a completed run.
                return 2;
            }
            // GetAwaiter().GetResult() blocks until runAsync finishes and rethrows its original
            // exception rather than an AggregateException, so a failure ends the process without
            // reaching return 0.
            runAsync(args[0]).GetAwaiter().GetResult();
            return 0;
        }

        private static async Task runAsync(string product)
        {
            SiIPortalController controller = new SiCPortalController(new SiCPortalControlData.SiSPortalComProductInfo { m_sProduct = product, m_sVersion = "1.0" });
            controller.OnSendControlResponse += (message, clientId) => Console.WriteLine("OnSendControlResponse: {0} {1}", message, clientId);
            controller.RequestVisibility += (mode, clientType) =>
            {
                Console.WriteLine("RequestVisibility: {0} {1}", mode, clientType);
                // Task.FromResult(0) is an already completed task, so a caller that awaits this
                // handler continues at once.
                return Task.FromResult(0);
            };
            controller.OnSendCaseInfoResponse += (message, clientId) => Console.WriteLine("OnSendCaseInfoResponse: {0} {1}", message, clientId);
            controller.OnShowMessageBox += (box, returnResult) => Console.WriteLine("OnShowMessageBox: {0} {1}", box.eType, box.sText);

            // The CaseInfo client is given no assembly folder, so m_sDownloadFolderAssembly stays
            // null for it.
            var caseInfo = newControlData(product, SiCPortalControlData.SiEPortalClientModus.CaseInfo, "case-1", null);
            Console.WriteLine("CaseInfo Initialize: {0}", controller.Initialize(caseInfo, new SiCPortalEnvironmentData(), null));
            Console.WriteLine("Case status: {0}", controller.OnRequestCurrentCaseStatus());

            // BaseDirectory is the folder the program runs from, so the portal folder is expected
            // to sit beside the executable.
            var connectPortal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectPortal");
            var portal = newControlData(product, SiCPortalControlData.SiEPortalClientModus.PortalClient, "portal-1", connectPortal);
            Console.WriteLine("PortalClient Initialize: {0}", controller.Initialize(portal, new SiCPortalEnvironmentData(), null));
            Console.WriteLine("CreateOrderAsync: {0}", await controller.CreateOrderAsync(new SiCPortalOrder()));
            // The portal's control data is passed here; its m_sPortalClientId is portal-1.
            Console.WriteLine("DeleteAllClientsAsync: {0}", await controller.DeleteAllClientsAsync(portal));
        }

        /// <summary>
        /// m_infoProduct and m_infoConfigGui are struct fields, so assigning their members changes
        /// the stored struct in place. If they were properties, these assignments would fail to
        /// compile, because a property returns a copy of the struct. m_bUpdateForbidden is never
        /// set and keeps its default of false.
        /// </summary>
        private static SiCPortalControlData newControlData(string product, SiCPortalControlData.SiEPortalClientModus modus, string clientId, string assemblyFolder)
        {
            var data = new SiCPortalControlData();
            data.m_infoProduct.m_sProduct = product;
            data.m_infoProduct.m_sVersion = "1.0";
            data.m_infoConfigGui.m_ePortalClientModus = modus;
            data.m_infoConfigGui.m_sDownloadFolderAssembly = assemblyFolder;
            data.m_sPortalClientId = clientId;
            return data;
        }
    }
}
