/*
 * Numbers the restoration-step messages from 0, where eWMML3R_FirstMessage and eWMML3R_Undefined
 * share the value. eWMML3R_NumMessages takes 12, one past eWMML3R_Cancel at 11, so it equals the
 * count of distinct values as long as new members are placed before it.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel3Restoration
  {
    eWMML3R_FirstMessage = 0, 
    eWMML3R_Undefined = 0, 
    eWMML3R_Back, 
    eWMML3R_Forward, 
    eWMML3R_ResetElement, 
    eWMML3R_ResetBaseLine, 
    eWMML3R_UpdateRestoration, 
    eWMML3R_SelectionChanged, 
    eWMML3R_ToolSelectionStart, 
    eWMML3R_Undo, 
    eWMML3R_Reset, 
    eWMML3R_OK, 
    eWMML3R_Cancel, 
    eWMML3R_NumMessages
  }
}
