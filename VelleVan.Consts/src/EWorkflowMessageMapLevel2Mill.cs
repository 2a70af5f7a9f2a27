/*
 * Mill messages numbered from 1, so the default value 0 has no name.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel2Mill
  {
    eWMML2M_BreakMilling = 1, 
    eWMML2M_OnStopMilling, 
    eWMML2M_OnBreakMilling
  }
}
