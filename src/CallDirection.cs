/*
 * Whether the patient called in or the agent called out.
 */
namespace Melteria.CallCenter.PatientCallLogs;

public enum CallDirection
{
    Inbound,
    Outbound
}
