/*
 * Numbers the administration messages for cases, restorations, patients and teeth, implicitly from
 * 0 to 24. These names share the eWMML2A_ prefix with the acquisition messages but belong to a
 * separate enum type, so they do not clash. Appending keeps the existing numbers, while inserting
 * shifts every later one.
 */
namespace VelleVan.Consts
{
  public enum EWorkflowMessageMapLevel2Administration
  {
    eWMML2A_CaseCreate, 
    eWMML2A_CaseDelete, 
    eWMML2A_CaseOpen, 
    eWMML2A_CaseClose, 
    eWMML2A_CaseImport, 
    eWMML2A_CaseExport, 
    eWMML2A_CaseExportSSI, 
    eWMML2A_RestorationCreate, 
    eWMML2A_RestorationDelete, 
    eWMML2A_ElementModify, 
    eWMML2A_ElementsModifyAccept, 
    eWMML2A_ElementsModifyCancel, 
    eWMML2A_ElementsModifyStart, 
    eWMML2A_PatientDelete, 
    eWMML2A_PatientModifyAccept, 
    eWMML2A_PatientModifyCancel, 
    eWMML2A_PatientModifyStart, 
    eWMML2A_PatientSelect, 
    eWMML2A_PatientUnselect, 
    eWMML2A_ToothSelect, 
    eWMML2A_ToothUnselect, 
    eWMML2A_DefineRestoration, 
    eWMML2A_ActiveJobClose, 
    eWMML2A_VirtualSeatingExportLayer, 
    eWMML2A_CaseExportNoDialog
  }
}
