/*
 * Sparse values -1, 2 and 6, with no name for the default 0.
 */
namespace VelleVan.Consts
{
  public enum SiEBlockStatusIcon
  {
    eBSI_Ignore = -1, 
    eBSI_Warning = 2, 
    eBSI_Default = 6
  }
}
