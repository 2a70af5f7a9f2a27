/*
 * Button kinds numbered 0 to 5, with eBT_Ok as the default.
 */
namespace VelleVan.Consts
{
  public enum SiEButtonType
  {
    eBT_Ok, 
    eBT_Cancel, 
    eBT_Apply, 
    eBT_Next, 
    eBT_Previous, 
    eBT_Custom
  }
}
