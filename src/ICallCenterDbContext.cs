/*
 * Lets modules reach the call log set without depending on the concrete context.
 */
using Microsoft.EntityFrameworkCore;
using Melteria.CallCenter.PatientCallLogs;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Melteria.CallCenter.EntityFrameworkCore;

[ConnectionStringName("CallCenter")]
public interface ICallCenterDbContext : IEfCoreDbContext
{
    DbSet<PatientCallLog> PatientCallLogs { get; }
}
