/*
 * eM_Ignore is 0, so a default or uninitialized value means ignore, not activate or deactivate.
 */
namespace VelleVan.Consts
{
  public enum SiEActivationMode
  {
    eM_Ignore, 
    eM_Activate, 
    eM_Deactivate
  }
}
