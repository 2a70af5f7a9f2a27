/*
 * Stack import and export messages, 1 and 2, with no named 0.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel2StackCollect
  {
    eWMML2SC_StackElementImport = 1, 
    eWMML2SC_StackElementExport
  }
}
