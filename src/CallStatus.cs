/*
 * The state of a call log.
 */
namespace Melteria.CallCenter.PatientCallLogs;

public enum CallStatus
{
    Pending,
    InProgress,
    Completed
}
