// Stand-in for the maker's portal client (not part of this project): the real one works against
// the online portal with sign-in. This one keeps what it is given and answers from it; it talks to
// no server and raises none of its events.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using SiCommonPortalInterface;

namespace Evvovik.PortalClient
{
    /// <summary>
    /// The portal client class that SiCPortalController creates by reflection.
    /// </summary>
    public class PortalManagerHub : SiIPortalInterface
    {
        private static readonly Task done = Task.FromResult(0);

        private SiCPortalControlData controlData;
        private object guiContainer;
        private bool isLoggedIn;

        public void Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, Guid id, object guiContainer)
        {
            this.controlData = controlData;
            this.guiContainer = guiContainer;
        }

        public object GetGuiControl()
        {
            return guiContainer;
        }

        public Task<bool> StartAsync(object order, SiCPortalUserLoginData loginData, object entryPoint)
        {
            return Task.FromResult(controlData != null);
        }

        public bool IsClientLoggedIn()
        {
            return isLoggedIn;
        }

        public Task DoUserLoginAsync(SiCPortalUserLoginData loginData, bool loginFromOtherClient)
        {
            isLoggedIn = loginData != null && loginData.Success;
            return done;
        }

        public Task DoUserLogoutAsync(bool logoutFromOtherClient)
        {
            isLoggedIn = false;
            return done;
        }

        public Task<SiEPortalRequestToDestroyResponse> RequestToDestroyAsync(bool closeForced, bool disconnectFromServer)
        {
            return Task.FromResult(SiEPortalRequestToDestroyResponse.ClosingNowPossible);
        }

        public void SetVisibilityMode(SiEPortalVisibilityMode mode) { }
        public Task SetEnvironmentDataAsync(SiCPortalEnvironmentData environmentData) { return done; }
        public void CaseStatusChanged(SiEPortalCaseStatus status) { }
        public Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status) { return done; }
        public void OrderStatusChanged(SiEPortalOrderStatus status) { }
        public Task SetShowOrderFlagAsync(bool showOrderEnabled) { return done; }
        public Task AddNewOrderAsync(object order) { return done; }
        public void CleanUp() { }
        public Task DoStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction) { return done; }
        public Task OpenOrderAsync(object order) { return done; }

#pragma warning disable 0067
        public event Action<string, object[]> OnLogPortalEnterCall;
        public event Action<string, object[]> OnLogPortalLeaveCall;
        public event Action<object, Exception, string, string, int> OnLogPortalInfo;
        public event Action<object, Exception, string, string, int> OnLogPortalDebug;
        public event Action<object, Exception, string, string, int> OnLogPortalWarn;
        public event Action<object, Exception, string, string, int> OnLogPortalError;
        public event Action<object, Exception, string, string, int> OnLogPortalFatal;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalInfoFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalDebugFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalWarnFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalErrorFormat;
        public event Action<object, object[], Exception, string, string, int> OnLogPortalFatalFormat;
        public event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorStatusChanged;
        public event Action<byte[], string> AddUpdateToInstall;
        public event Action<SiCPortalStepMenuItem> OnStepMenuAction;
        public event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;
        public event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;
        public event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;
        public event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;
        public event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;
        public event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;
        public event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestPortalVisibility;
        public event Func<SiCPortalUserLoginData, SiEPortalClientType, Task> UserLoggedIn;
        public event Action<SiCPortalLoggedOut> UserLoggedOut;
        public event Action<SiEPortalClientType> ClosePortal;
        public event Func<bool, bool, SiEPortalClientType, Task<List<SiEPortalRequestToDestroyResponse>>> PortalCloseRequest;
        public event Action<SiSPortalMessageBoxData, Delegate> WorkstationMessage;
        public event Action<SiEPortalDateTimeMessage, SiCPortalDateTimeData> SetDateTime;
        public event Action<SiEPortalLabProfileMessage, SiCPortalLabProfileData> SetLabProfileData;
        public event Func<object, SiEPortalClientType, SiEPortalClientType, Task> ShowOrder;
        public event Action<ResourceDictionary> SetPortalClientResources;
        public event Func<SiEPortalClientType, Task> RestartPortal;
        public event Func<object, SiEPortalClientType, Task> NewOrderCreated;
        public event Action<bool?, double?, string> EditDockIcon;
        public event Action<string, string> OpenCaseFile;
        public event Action<SiEPortalVisibilityMode, string> Request3DModelVisibility;
        public event Action<int> UnreadMessages;
        public event Action<SiEPortalClientType> CloseCase;
        public event Action<SiEPortalOrderStatus> ChangeOrderStatus;
        public event Func<SiEPortalCaseStatus> RequestCurrentCaseStatus;
        public event Action RequestCurrentCaseInfo;
        public event Func<bool, Task> EnableShowOrder;
        public event Func<bool> RequestEnableShowOrderFlag;
        public event Action<SiePortalCaseFileUploadResult, string> CaseFileUploaded;
#pragma warning restore 0067
    }
}
