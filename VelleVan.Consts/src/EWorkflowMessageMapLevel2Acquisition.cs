/*
 * Numbers the acquisition messages: the jaw and registration areas take 0 to 9, the control
 * messages start at 20, and eWMML2A_ActivateArea is set to 30.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel2Acquisition
  {
    eWMML2A_AreaLowerJaw, 
    eWMML2A_AreaUpperJaw, 
    eWMML2A_AreaBuccalReg, 
    eWMML2A_AreaBiogenRefLower, 
    eWMML2A_AreaBiogenRefUpper, 
    eWMML2A_AreaGingivaMaskLower, 
    eWMML2A_AreaGingivaMaskUpper, 
    eWMML2A_AreaPreOpLower, 
    eWMML2A_AreaPreOpUpper, 
    eWMML2A_AreaArticulationReg, 
    /// <summary>
    /// Restarting at 20 gives eWMML2A_StopAcquisition 21 through eWMML2A_SelectDevice 26, clear of
    /// the area values 0 to 9.
    /// </summary>
    eWMML2A_StartAcquisition = 20, 
    eWMML2A_StopAcquisition, 
    eWMML2A_Capture, 
    eWMML2A_DeleteLastCaptured, 
    eWMML2A_ControlDevice, 
    eWMML2A_DeviceConnection, 
    eWMML2A_SelectDevice, 
    eWMML2A_ActivateArea = 30
  }
}
