/*
 * Case info kinds from 0 to 4, where the default is eCIT_Unknown.
 */
namespace VelleVan.Consts
{
  public enum SiECaseInfoType
  {
    eCIT_Unknown, 
    eCIT_Case, 
    eCIT_Video, 
    eCIT_Picture, 
    eCIT_MissingLicense
  }
}
