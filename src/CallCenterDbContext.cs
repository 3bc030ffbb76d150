/*
 * Exposes the patient call log table through an ABP-managed EF Core context bound to the
 * "CallCenter" connection string.
 */
using Microsoft.EntityFrameworkCore;
using Melteria.CallCenter.PatientCallLogs;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Melteria.CallCenter.EntityFrameworkCore;

[ConnectionStringName("CallCenter")]
public class CallCenterDbContext : AbpDbContext<CallCenterDbContext>, ICallCenterDbContext
{
    public DbSet<PatientCallLog> PatientCallLogs { get; set; }

    public CallCenterDbContext(DbContextOptions<CallCenterDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // Runs ABP's base model setup first so the call-centre mapping below adds to it rather
        // than being replaced.
        base.OnModelCreating(builder);
        builder.ConfigureCallCenter();
    }
}
