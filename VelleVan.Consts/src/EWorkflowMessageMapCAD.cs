/*
 * Three workflow messages for a CAD view, implicitly numbered 0 to 2.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapCAD
  {
    eWMML2R_ActivateElement, 
    eWMML2R_SetCamera, 
    eWMML2R_Zoom
  }
}
