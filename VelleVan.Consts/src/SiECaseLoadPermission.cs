/*
 * eCLP_Ignore is -1 and eCLP_Allowed is 0. The allowed values are 0 and 8 (eCLP_Allowed_Connect),
 * which sit among the denied values 1 to 10 rather than in one range.
 */
namespace VelleVan.Consts
{
  public enum SiECaseLoadPermission
  {
    eCLP_Ignore = -1, 
    eCLP_Allowed, 
    eCLP_Denied_PAYG, 
    eCLP_Denied_ACDI, 
    eCLP_Denied_Portal, 
    eCLP_Denied_InLab, 
    eCLP_Denied_Cerec, 
    eCLP_Denied_Connect, 
    eCLP_Denied_Unknown, 
    eCLP_Allowed_Connect, 
    eCLP_Denied_CerecPremium, 
    eCLP_Denied_Fona
  }
}
