/*
 * A single bit flag with the value 1; 0 means no flag set.
 */
namespace VelleVan.Consts
{
  public enum SiEBurFlags
  {
    eBF_MiscMaterialUsed = 1
  }
}
