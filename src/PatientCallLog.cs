/*
 * A patient call taken or placed by an agent, with its status.
 */
using Volo.Abp.Domain.Entities.Auditing;

namespace Melteria.CallCenter.PatientCallLogs;

/// <summary>
/// Aggregate root keyed by Guid; Id and CreationTime come from the base class, and the repository's
/// InsertAsync fills CreationTime.
/// </summary>
public class PatientCallLog : CreationAuditedAggregateRoot<Guid>
{
    public Guid? PatientId { get; set; }
    public string AgentExtension { get; set; }
    public Guid? AgentUserId { get; set; }
    public string CalledPhoneNumber { get; set; }
    public string PatientPhoneNumber { get; set; }
    public string TreeId { get; set; }
    public string CallReasonText { get; set; }
    public string CallSubReasonText { get; set; }
    public string CallTypeText { get; set; }
    public string CallSubTypeText { get; set; }
    public string Comments { get; set; }
    /// <summary>
    /// Left unset, both enum properties take their first members, so a new log starts as Inbound
    /// and Pending.
    /// </summary>
    public CallDirection Direction { get; set; }
    public CallStatus Status { get; set; }
    public DateTime? PendingDateTime { get; set; }
    public DateTime? InProgressDateTime { get; set; }
    public DateTime? CompletedDateTime { get; set; }
}
