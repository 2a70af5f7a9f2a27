/*
 * Pins the numeric values of a set of constant enums, including members that alias one another and
 * count members, so any change that shifts them fails here.
 */
using VelleVan.Consts;
using Xunit;

namespace SiCommonPortal.Tests
{
    public class VelleVanConstsTests
    {
        [Fact]
        public void ValuesAreThoseTheirCommentsPromise()
        {
            Assert.Equal(0, (int)EWorkflowMessageMapLevel1.eWMML1_Save);
            Assert.Equal(105, (int)EWorkflowMessageMapLevel1.eWMML1_StackExport);
            Assert.Equal(26, (int)EWorkflowMessageMapLevel2Acquisition.eWMML2A_SelectDevice);
            Assert.Equal(30, (int)EWorkflowMessageMapLevel2Acquisition.eWMML2A_ActivateArea);
            // FirstMessage and Back, like FirstTool and ToolCut below, are two names for one
            // value, so the test compares members with each other instead of with a number.
            Assert.Equal(EWorkflowMessageMapLevel3Margin.eWMML3M_FirstMessage, EWorkflowMessageMapLevel3Margin.eWMML3M_Back);
            Assert.Equal(21, (int)EWorkflowMessageMapLevel3Margin.eWMML3M_FirstTool);
            Assert.Equal(EWorkflowMessageMapLevel3Margin.eWMML3M_FirstTool, EWorkflowMessageMapLevel3Margin.eWMML3M_ToolCut);
            Assert.Equal(30, (int)EWorkflowMessageMapLevel3Margin.eWMML3M_UnlockTools);
            // NumMessages is 29 while UnlockTools is 30, so this count is not the highest member's
            // value plus one.
            Assert.Equal(29, (int)EWorkflowMessageMapLevel3Margin.eWMML3M_NumMessages);
            Assert.Equal(EWorkflowMessageMapLevel3Restoration.eWMML3R_FirstMessage, EWorkflowMessageMapLevel3Restoration.eWMML3R_Undefined);
            Assert.Equal(12, (int)EWorkflowMessageMapLevel3Restoration.eWMML3R_NumMessages);
            Assert.Equal(15, (int)SiEAdvancedCursorShapes.eCS_Count);
            Assert.Equal(0, (int)SiEBurCondition.eBC_ConditionOK);
            Assert.Equal(0, (int)SiEColorDeviation.eCD_NoDeviation);
            Assert.Equal(8, (int)SiECaseLoadPermission.eCLP_Allowed_Connect);
            Assert.Equal(1, (int)SiEAddonIconType.eAIT_None);
            Assert.Equal(0, (int)EWorkIndicatorTask.eWIT_CalcModelCreate);
            // Combined with OR, the three flags must give 7, as 1, 2 and 4 would.
            Assert.Equal(7, (int)(SiEBlockHolderFlags.eBHF_ShowWaterTankHint | SiEBlockHolderFlags.eBHF_ShowSpindleMaintenanceWarning | SiEBlockHolderFlags.eBHF_ShowSpindleMaintenanceError));
            // Each baud rate's name carries its value after the eBR_ prefix, so a member named
            // eBR_ followed by digits must have exactly that number as its value. A name whose
            // digits differ from the value fails.
            foreach (SiEBaudRates rate in System.Enum.GetValues(typeof(SiEBaudRates)))
            {
                Assert.Equal(rate.ToString().Substring("eBR_".Length), ((int)rate).ToString());
            }
        }
    }
}
