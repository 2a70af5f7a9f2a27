/*
 * eBC_ConditionUnknown is -1 and eBC_ConditionOK is 0, so a default value reads as OK. The
 * remaining states run from 1 to 8.
 */
namespace VelleVan.Consts
{
  public enum SiEBurCondition
  {
    eBC_ConditionUnknown = -1, 
    eBC_ConditionOK, 
    eBC_ConditionBlunt, 
    eBC_ConditionBroken, 
    eBC_ConditionWrongTypeDetected, 
    eBC_ConditionDamaged, 
    eBC_ConditionSlipping, 
    eBC_ConditionNew, 
    eBC_ConditionReplaced, 
    eBC_ConditionRemoved
  }
}
