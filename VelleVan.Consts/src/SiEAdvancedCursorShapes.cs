/*
 * Cursor shapes numbered implicitly. eCS_Undefined is 0 and the default, and eCS_Count is a member
 * with the value 15.
 */
namespace VelleVan.Consts
{
  public enum SiEAdvancedCursorShapes
  {
    eCS_Undefined, 
    eCS_Default, 
    eCS_HourGlass, 
    eCS_AppStarting, 
    eCS_Hand, 
    eCS_UpArrow, 
    eCS_Cross, 
    eCS_No, 
    eCS_Help, 
    eCS_Text, 
    eCS_Size, 
    eCS_SizeDiagDown, 
    eCS_SizeDiagUp, 
    eCS_SizeHorizontal, 
    eCS_SizeVertical, 
    eCS_Count, 
    /// <summary>
    /// The tool-form shapes continue after eCS_Count, from 16 up to eCS_CCT at 21.
    /// </summary>
    eCS_ToolFormAdd, 
    eCS_ToolFormSubtract, 
    eCS_ToolFormSmooth, 
    eCS_ToolForm3D, 
    eCS_ToolFormAutoform3D, 
    eCS_CCT
  }
}
