/*
 * Numbers the live-view and capture options for acquisition, implicitly from 0 with
 * eALVO_IntensityView up to 28 with eALVO_Text. The capture-mode members sit together in the
 * middle of the list. Because nothing has an explicit value, inserting a member shifts all those
 * after it.
 */
namespace VelleVan.Consts
{
  public enum SiEAcqLiveViewOption
  {
    eALVO_IntensityView, 
    eALVO_HighView, 
    eALVO_VoiceCommands, 
    eALVO_inEosCaptureGrid, 
    eALVO_inEosCaptureFree, 
    eALVO_inEosCaptureRotation, 
    eALVO_inEos2CaptureJaw, 
    eALVO_inEos2CaptureTripleTray, 
    eALVO_inEos2CaptureFree, 
    eALVO_inEos2CaptureRotation, 
    eALVO_inEos2CaptureGyration, 
    eALVO_inEos2CaptureScanbody, 
    eALVO_inEos2CaptureJawROI, 
    eALVO_inEos2CaptureJawComplete, 
    eALVO_inEos2CaptureJawReduced, 
    eALVO_inEos2CaptureTTROI, 
    eALVO_inEos2CaptureTTComplete, 
    eALVO_inEos2CaptureTTReduced, 
    eALVO_inEos2CaptureFreeManual, 
    eALVO_inEos2CaptureFreeAuto, 
    eALVO_inEos2CaptureRotation60, 
    eALVO_inEos2CaptureRotation75, 
    eALVO_inEos2CaptureRotationMulti, 
    eALVO_inEos2CaptureRotationSingle, 
    eALVO_inEos2CaptureRotMouse, 
    eALVO_inEos2CaptureScanbodySingle, 
    eALVO_inEos2CaptureScanbodyMultiple, 
    eALVO_FileCaptureImport, 
    eALVO_Text
  }
}
