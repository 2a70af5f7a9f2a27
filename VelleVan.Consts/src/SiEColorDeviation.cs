/*
 * Apart from eCD_Ignore at -2, the sign gives the direction: -1 decrease, 0 none, 1 increase.
 */
namespace VelleVan.Consts
{
  public enum SiEColorDeviation
  {
    eCD_Ignore = -2, 
    eCD_Decrease, 
    eCD_NoDeviation, 
    eCD_Increase
  }
}
