/*
 * Numbers the long-running tasks a busy or progress indicator can stand for, with eWIT_Undefined
 * (-1) as the no-task value. After it, the members count up implicitly from 0, so
 * eWIT_CalcModelCreate is 0 and eWIT_WorkflowExternalOperation is 43.
 */
namespace VelleVan.Consts
{
  public enum EWorkIndicatorTask
  {
    eWIT_Undefined = -1, 
    /// <summary>
    /// Inserting a member above the last one shifts the value of every member after it, which
    /// changes the number behind any value stored or compared as an int.
    /// </summary>
    eWIT_CalcModelCreate, 
    eWIT_CalcInitialProposal, 
    eWIT_CalcMillPreview, 
    eWIT_StartTool, 
    eWIT_ApplyTool, 
    eWIT_StopTool, 
    eWIT_UpdateDeviceStatusMill, 
    eWIT_UpdateDeviceStatusConfig, 
    eWIT_DownloadDeviceHexFile, 
    eWIT_InitConnectPortal, 
    eWIT_RegisteringBuccal, 
    eWIT_ModelAxis, 
    eWIT_ResetRestorations, 
    eWIT_InsertionAxis, 
    eWIT_ResetSingleRestoration, 
    eWIT_CalcMillModelGenPreview, 
    eWIT_ModelGenInitializeSegments, 
    eWIT_StartToolCOI, 
    eWIT_StopToolCOI, 
    eWIT_ApplyToolCOI, 
    eWIT_AcquireField, 
    eWIT_AcquisitionProcessing, 
    eWIT_ModelGenSegmentation, 
    eWIT_FindingScanbody, 
    eWIT_ConfigCameraCalibration, 
    eWIT_ConfigFirmwareUpload, 
    eWIT_SmileDesign, 
    eWIT_AcquisitionCapturing, 
    eWIT_ComputingSettling, 
    eWIT_ResetBuccalRegistration, 
    eWIT_InitBuccalRegistration, 
    eWIT_NestingConnection, 
    eWIT_ManualRegistration, 
    eWIT_ProcessingConstruction, 
    eWIT_BioJaw, 
    eWIT_AnalyzingCavity, 
    eWIT_VolumeData, 
    eWIT_OrthoSegmentation, 
    eWIT_ComputingToothCenters, 
    eWIT_PostcomputeOrthoSegmentation, 
    eWIT_ABOExport, 
    eWIT_ComputingVirtualSetup, 
    eWIT_ComputingFeaturesFromReferenceTooth, 
    eWIT_WorkflowExternalOperation
  }
}
