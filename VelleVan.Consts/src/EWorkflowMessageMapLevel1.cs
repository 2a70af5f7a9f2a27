/*
 * Numbers the top-level workflow messages. The first four take 0 to 3 implicitly, and the rest
 * have explicit values in steps of 10, such as 10, 20 and 30, so that later insertions do not
 * renumber them.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel1
  {
    eWMML1_Unknown = -1, 
    eWMML1_Save, 
    eWMML1_SaveAs, 
    eWMML1_QuitRequest, 
    eWMML1_QuitResponse, 
    /// <summary>
    /// The explicit values leave gaps, such as 4 to 9 and 11 to 19. A member added without a value
    /// after eWMML1_StackExport would take 106, one past 105, not the next multiple of ten.
    /// </summary>
    eWMML1_AdministrationActivate = 10, 
    eWMML1_AcquisitionActivate = 20, 
    eWMML1_MarginActivate = 30, 
    eWMML1_RestorationActivate = 40, 
    eWMML1_MillActivate = 50, 
    eWMML1_PortalActivate = 60, 
    eWMML1_StackCollectActivate = 70, 
    eWMML1_StackDesignActivate = 80, 
    eWMML1_StackMillActivate = 90, 
    eWMML1_StackImport = 100, 
    eWMML1_StackExport = 105, 
    eWMML1_ConfigurationActivate = 200, 
    eWMML1_AboutCaseActivate = 210, 
    eWMML1_CloseCaseActivate = 220, 
    eWMML1_RecentFileListActivate = 230, 
    eWMML1_StartApplication = 240, 
    eWMML1_LicensemanagmentActivate = 250, 
    eWMML1_HelpActivate = 260, 
    eWMML1_ProductHomepageActivate = 270, 
    eWMML1_AdministrationPlugins = 280, 
    eWMML1_ShowAboutDialog = 290, 
    eWMML1_AboutDialogClosed = 300, 
    eWMML1_UnhandledExceptionFailure = 310, 
    eWMML1_CloseActiveJobActivate = 320, 
    eWMML1_AddJobActivate = 330, 
    eWMML1_SaveActive = 340, 
    eWMML1_QuickHelpActivate = 350, 
    eWMML1_ExportActivate = 360, 
    eWMML1_QuitRequestWithoutDialog = 370, 
    eWMML1_TreatmentActivate = 380, 
    eWMML1_StackImportCAM = 390, 
    eWMML1_HubActivate = 400, 
    eWMML1_SendToLab = 410
  }
}
