/*
 * Numbers the margin-step messages. eWMML3M_FirstMessage and eWMML3M_Back share 0, and the
 * following members count up from there.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel3Margin
  {
    eWMML3M_FirstMessage, 
    eWMML3M_Back = 0, 
    eWMML3M_Forward, 
    eWMML3M_CopyLineCompute, 
    eWMML3M_CopyLineReset, 
    eWMML3M_Undo, 
    eWMML3M_OK, 
    eWMML3M_Cancel, 
    eWMML3M_InsertionAxis, 
    eWMML3M_InsertionAxisDone, 
    eWMML3M_RestorationAxis, 
    eWMML3M_RestorationAxisDone, 
    eWMML3M_InsertionAxisVisualization, 
    eWMML3M_InsertionAxisLookAt, 
    eWMML3M_InsertionAxisReset, 
    eWMML3M_TrimReset, 
    eWMML3M_AutoTrim, 
    eWMML3M_AutoBuccReg, 
    eWMML3M_ModelGenCavity, 
    eWMML3M_ToolSelectionStart, 
    eWMML3M_ToolStop, 
    eWMML3M_NoTool, 
    eWMML3M_FirstTool, 
    /// <summary>
    /// The explicit 21 gives eWMML3M_ToolCut the same value as eWMML3M_FirstTool, so the tool
    /// messages run from 21 (cut) to 27 (smile design guideline), followed by
    /// eWMML3M_ActivatePreparationAnalysis at 28.
    /// </summary>
    eWMML3M_ToolCut = 21, 
    eWMML3M_ToolCutOffBorder, 
    eWMML3M_ToolReplace, 
    eWMML3M_ToolSmooth, 
    eWMML3M_ToolFormAdd, 
    eWMML3M_ToolFormSubtract, 
    eWMML3M_ToolSmileDesignGuideline, 
    eWMML3M_ActivatePreparationAnalysis, 
    eWMML3M_AfterTool, 
    eWMML3M_UnlockTools, 
    eWMML3M_NumMessages = 29
  }
}
