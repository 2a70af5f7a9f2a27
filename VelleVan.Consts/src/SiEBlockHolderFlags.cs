/*
 * The values 1, 2 and 4 are separate bits that can be ORed together, for example 1 | 4 gives 5.
 */
namespace VelleVan.Consts
{
  public enum SiEBlockHolderFlags
  {
    eBHF_ShowWaterTankHint = 1, 
    eBHF_ShowSpindleMaintenanceWarning = 2, 
    eBHF_ShowSpindleMaintenanceError = 4
  }
}
