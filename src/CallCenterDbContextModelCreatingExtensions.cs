/*
 * Maps the patient call log entity to its PostgreSQL table: table name and schema, required
 * columns, length limits, a default direction and query indexes. The context calls it while
 * building its model.
 */
using Microsoft.EntityFrameworkCore;
using Melteria.CallCenter.PatientCallLogs;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Melteria.CallCenter.EntityFrameworkCore;

public static class CallCenterDbContextModelCreatingExtensions
{
    public static void ConfigureCallCenter(this ModelBuilder builder)
    {
        Check.NotNull(builder, nameof(builder));

        builder.Entity<PatientCallLog>(b =>
        {
            b.ToTable(CallCenterDbProperties.DbTablePrefix + "PatientCallLogs", CallCenterDbProperties.DbSchema);
            // Applies ABP's standard mappings for properties inherited from its base entity types;
            // the explicit settings below then narrow individual columns.
            b.ConfigureByConvention();

            b.Property(x => x.AgentExtension).IsRequired().HasMaxLength(256);
            b.Property(x => x.CalledPhoneNumber).IsRequired().HasMaxLength(64);
            b.Property(x => x.PatientPhoneNumber).HasMaxLength(64);
            b.Property(x => x.TreeId).HasMaxLength(256);
            b.Property(x => x.CallReasonText).HasMaxLength(512);
            b.Property(x => x.CallSubReasonText).HasMaxLength(512);
            b.Property(x => x.CallTypeText).HasMaxLength(512);
            b.Property(x => x.CallSubTypeText).HasMaxLength(512);
            b.Property(x => x.Comments).HasMaxLength(2048);
            // When the property holds its CLR default on insert, EF Core omits it and the database
            // default Inbound is stored instead.
            b.Property(x => x.Direction).HasDefaultValue(CallDirection.Inbound);
            // These columns are listed without settings, so they keep conventional mapping and
            // nullability follows their CLR types.
            b.Property(x => x.AgentUserId);
            b.Property(x => x.PendingDateTime);
            b.Property(x => x.InProgressDateTime);
            b.Property(x => x.CompletedDateTime);

            b.HasIndex(x => x.PatientId);
            b.HasIndex(x => x.CreationTime);
            // Composite index ordered extension first, then status, which serves lookups of one
            // agent's calls by state; queries filtering on status alone benefit little from it.
            b.HasIndex(x => new { x.AgentExtension, x.Status });
        });
    }
}
