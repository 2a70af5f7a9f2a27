/*
 * The methods carry calls from the controller to a client, and the events carry the client's
 * requests back. The events fall into groups: logging, configuration values, window visibility,
 * login and logout, closing, orders and cases. Events typed as Func return an answer from the host
 * to the client, and the others only notify. SiCPortalAssemblyManager.PortalManagerHubName names a
 * class implementing this interface. ResourceDictionary, used by SetPortalClientResources, is the
 * only System.Windows type here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace SiCommonPortalInterface
{
    /// <summary>
    /// A portal client plug-in, as the controller drives it. The controller calls the methods; the
    /// client raises the events, which the controller handles or forwards to the host.
    /// </summary>
    public interface SiIPortalInterface
    {
        /// <summary>
        /// Here the client is identified by a Guid, while SiCPortalControlData carries its id as
        /// the string m_sPortalClientId. guiContainer is typed object, so the interface binds to no
        /// particular UI type.
        /// </summary>
        void Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, Guid id, object guiContainer);
        void SetVisibilityMode(SiEPortalVisibilityMode mode);
        Task SetEnvironmentDataAsync(SiCPortalEnvironmentData environmentData);
        void CaseStatusChanged(SiEPortalCaseStatus status);
        /// <summary>
        /// order and entryPoint are typed object, so one signature serves every client type, and an
        /// implementation has to cast them to the order or entry type it handles.
        /// </summary>
        Task<bool> StartAsync(object order, SiCPortalUserLoginData loginData, object entryPoint);
        Task Preview3DModelStatusChangedAsync(SiEPortal3DModelStatus status);
        void OrderStatusChanged(SiEPortalOrderStatus status);
        bool IsClientLoggedIn();
        /// <summary>
        /// SiCPortalUserLoginData.Equals compares Success, ErrorMessage, UserName and Token, so two
        /// logins passed in are equal only when all four values match.
        /// </summary>
        Task DoUserLoginAsync(SiCPortalUserLoginData loginData, bool loginFromOtherClient);
        Task DoUserLogoutAsync(bool logoutFromOtherClient);
        Task SetShowOrderFlagAsync(bool showOrderEnabled);
        Task AddNewOrderAsync(object order);
        void CleanUp();
        object GetGuiControl();
        Task DoStepMenuItemFunctionAsync(SiEPortalStepMenuItemFunction itemFunction);
        Task OpenOrderAsync(object order);
        /// <summary>
        /// The two bools match the first two parameters of PortalCloseRequest. ClosingNowPossible
        /// means the client can close at once, and every other value names work that has to be
        /// cancelled first.
        /// </summary>
        Task<SiEPortalRequestToDestroyResponse> RequestToDestroyAsync(bool closeForced, bool disconnectFromServer);

        /// <summary>
        /// The trailing two strings and int on the logging events below have the same shape as the
        /// callerMember, callerFile and callerLine parameters of SiCLogger's Debug to Fatal.
        /// </summary>
        event Action<string, object[]> OnLogPortalEnterCall;
        event Action<string, object[]> OnLogPortalLeaveCall;
        event Action<object, Exception, string, string, int> OnLogPortalInfo;
        event Action<object, Exception, string, string, int> OnLogPortalDebug;
        event Action<object, Exception, string, string, int> OnLogPortalWarn;
        event Action<object, Exception, string, string, int> OnLogPortalError;
        event Action<object, Exception, string, string, int> OnLogPortalFatal;
        /// <summary>
        /// The Format variants add an object[] as their second argument and otherwise keep the
        /// shape of the plain logging events.
        /// </summary>
        event Action<object, object[], Exception, string, string, int> OnLogPortalInfoFormat;
        event Action<object, object[], Exception, string, string, int> OnLogPortalDebugFormat;
        event Action<object, object[], Exception, string, string, int> OnLogPortalWarnFormat;
        event Action<object, object[], Exception, string, string, int> OnLogPortalErrorFormat;
        event Action<object, object[], Exception, string, string, int> OnLogPortalFatalFormat;
        event Action<SiCPortalWorkIndicatorMsgData> OnWorkIndicatorStatusChanged;
        event Action<byte[], string> AddUpdateToInstall;
        event Action<SiCPortalStepMenuItem> OnStepMenuAction;
        /// <summary>
        /// Each setter takes a scope, a string key and a value of its type. The same scope and key
        /// shape is used by the matching getters.
        /// </summary>
        event Action<SiEPortalConfigScope, string, bool> SetPortalConfigBool;
        event Action<SiEPortalConfigScope, string, int> SetPortalConfigInt;
        event Action<SiEPortalConfigScope, string, string> SetPortalConfigString;
        /// <summary>
        /// A getter returns a value of the same type as its last argument. If several handlers are
        /// attached, raising a Func event returns only the last handler's result, and with no
        /// handler attached the event is null.
        /// </summary>
        event Func<SiEPortalConfigScope, string, bool, bool> GetPortalConfigBool;
        event Func<SiEPortalConfigScope, string, int, int> GetPortalConfigInt;
        event Func<SiEPortalConfigScope, string, string, string> GetPortalConfigString;
        /// <summary>
        /// This has the same signature as the controller's RequestVisibility. Raising a
        /// Task-returning event gives back only the last handler's task, so awaiting it does not
        /// wait for the earlier handlers.
        /// </summary>
        event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestPortalVisibility;
        event Func<SiCPortalUserLoginData, SiEPortalClientType, Task> UserLoggedIn;
        event Action<SiCPortalLoggedOut> UserLoggedOut;
        event Action<SiEPortalClientType> ClosePortal;
        /// <summary>
        /// The result is a list of RequestToDestroyAsync's answer type rather than a single value.
        /// </summary>
        event Func<bool, bool, SiEPortalClientType, Task<List<SiEPortalRequestToDestroyResponse>>> PortalCloseRequest;
        /// <summary>
        /// This has the same signature as the controller's OnShowMessageBox. The handler receives
        /// the box object itself, not a copy.
        /// </summary>
        event Action<SiSPortalMessageBoxData, Delegate> WorkstationMessage;
        event Action<SiEPortalDateTimeMessage, SiCPortalDateTimeData> SetDateTime;
        event Action<SiEPortalLabProfileMessage, SiCPortalLabProfileData> SetLabProfileData;
        /// <summary>
        /// Unlike the other order events, ShowOrder carries two client types after the order.
        /// </summary>
        event Func<object, SiEPortalClientType, SiEPortalClientType, Task> ShowOrder;
        event Action<ResourceDictionary> SetPortalClientResources;
        event Func<SiEPortalClientType, Task> RestartPortal;
        event Func<object, SiEPortalClientType, Task> NewOrderCreated;
        event Action<bool?, double?, string> EditDockIcon;
        event Action<string, string> OpenCaseFile;
        event Action<SiEPortalVisibilityMode, string> Request3DModelVisibility;
        event Action<int> UnreadMessages;
        event Action<SiEPortalClientType> CloseCase;
        event Action<SiEPortalOrderStatus> ChangeOrderStatus;
        /// <summary>
        /// It returns the same type as the controller's OnRequestCurrentCaseStatus and takes no
        /// arguments, so its answer depends only on the host's state.
        /// </summary>
        event Func<SiEPortalCaseStatus> RequestCurrentCaseStatus;
        event Action RequestCurrentCaseInfo;
        event Func<bool, Task> EnableShowOrder;
        event Func<bool> RequestEnableShowOrderFlag;
        event Action<SiePortalCaseFileUploadResult, string> CaseFileUploaded;
    }
}
