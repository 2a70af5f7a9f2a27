/*
 * One design-stack message set to 1; the default 0 is unnamed.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel2StackDesign
  {
    eWMML2M_DUMMYStackDesign = 1
  }
}
