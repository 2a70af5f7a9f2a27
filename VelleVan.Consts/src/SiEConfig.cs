/*
 * Configuration sections numbered 0 to 7, where eC_ConfigUnknown is the default.
 */
namespace VelleVan.Consts
{
  public enum SiEConfig
  {
    eC_ConfigUnknown, 
    eC_Parameters, 
    eC_Devices, 
    eC_Network, 
    eC_Interface, 
    eC_Options, 
    eC_Plugins, 
    eC_Settings
  }
}
