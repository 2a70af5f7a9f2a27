// Stand-in for the host application's step menu SiControls.Manager.SiCPortalStepMenuManager (not
// part of this project): it keeps the last item and work indicator it was given.
using System;
using System.Threading.Tasks;
using SiCommonPortalInterface;

namespace SiControls.Manager
{
    /// <summary>
    /// The host's step menu, standing in by keeping what it is given.
    /// </summary>
    public static class SiCPortalStepMenuManager
    {
        /// <summary>
        /// The portal's handler for the step menu's own items; the controller sets it.
        /// </summary>
        public static Func<object, Task> DoOwnStepMenuItemFunction { get; set; }

        public static SiCPortalStepMenuItem LastStepMenuItem { get; private set; }

        public static SiCPortalWorkIndicatorMsgData LastWorkIndicatorMsgData { get; private set; }

        public static void OnStepMenuAction(SiCPortalStepMenuItem item)
        {
            LastStepMenuItem = item;
        }

        public static void OnWorkIndicatorStatusChanged(SiCPortalWorkIndicatorMsgData workIndicatorMsgData)
        {
            LastWorkIndicatorMsgData = workIndicatorMsgData;
        }
    }
}
