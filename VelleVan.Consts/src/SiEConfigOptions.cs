/*
 * Numbers the configuration options implicitly from 0 to 29. Because eCO_ShowSettings is 0, a
 * default value names that option rather than an unknown one. Nothing has an explicit value, so
 * inserting a member renumbers every option after it, and any stored numbers then map to different
 * options.
 */
namespace VelleVan.Consts
{
  public enum SiEConfigOptions
  {
    eCO_ShowSettings, 
    eCO_OdontogramUSA, 
    eCO_OpenConnectPortal, 
    eCO_ShowParameterBeforeRestorationCalculation, 
    eCO_ActivateBiteRegistration, 
    eCO_WarningMessages, 
    eCO_SidexisDatabase, 
    eCO_RestorationCalculation, 
    eCO_ToolAid, 
    eCO_Language, 
    eCO_AutoPrintLegend, 
    eCO_ShowLegendAfterMill, 
    eCO_AutoGenerateStackName, 
    eCO_AutoAddToStack, 
    eCO_AutoPosition, 
    eCO_VirtualArticulator, 
    eCO_SmileDesign, 
    eCO_VirtualSeating, 
    eCO_ActivateShaping, 
    eCO_ConfigMaterial, 
    eCO_SeatPosition, 
    eCO_ActivateDMU, 
    eCO_DefineGenericMachines, 
    eCO_EvvovikServer, 
    eCO_ActivateFurnaceUSB, 
    eCO_SoftwareImprParticipation, 
    eCO_VolumeDataContrast, 
    eCO_PatientDatabase, 
    eCO_StackArchive, 
    eCO_BlockSize
  }
}
