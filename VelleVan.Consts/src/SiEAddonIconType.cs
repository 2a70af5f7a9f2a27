/*
 * Icon kinds numbered 0 to 12. eAIT_Ignore is the default 0, and eAIT_Count is simply a member
 * with the value 7.
 */
namespace VelleVan.Consts
{
  public enum SiEAddonIconType
  {
    eAIT_Ignore, 
    eAIT_None, 
    eAIT_Ok, 
    eAIT_Warning, 
    eAIT_Error, 
    eAIT_Information, 
    eAIT_Question, 
    eAIT_Count, 
    eAIT_CountFlat, 
    eAIT_Progress, 
    eAIT_Downloading, 
    eAIT_Working, 
    eAIT_Edit
  }
}
