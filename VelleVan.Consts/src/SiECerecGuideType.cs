/*
 * Six values from 0 to 5, with eCGT_Ignore as 0 and the default.
 */
namespace VelleVan.Consts
{
  public enum SiECerecGuideType
  {
    eCGT_Ignore, 
    eCGT_CerecGuide, 
    eCGT_CerecMCXL, 
    eCGT_inLabDMU, 
    eCGT_SLAExport, 
    eCGT_CerecMCX
  }
}
