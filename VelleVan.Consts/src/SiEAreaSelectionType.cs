/*
 * Area operations numbered 0 to 3, where select is the default.
 */
namespace VelleVan.Consts
{
  public enum SiEAreaSelectionType
  {
    eACT_Select, 
    eACT_Copy, 
    eACT_Move, 
    eACT_Delete
  }
}
