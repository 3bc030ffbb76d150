/*
 * Registers the call-centre context with ABP's dependency injection, after the shared, domain and
 * EF Core modules it depends on.
 */
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Melteria.Shared.EntityFrameworkCore;

namespace Melteria.CallCenter.EntityFrameworkCore;

[DependsOn(
    typeof(sharedEntityFrameworkCoreModule),
    typeof(CallCenterDomainModule),
    typeof(AbpEntityFrameworkCoreModule))]
public class CallCenterEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<CallCenterDbContext>(options =>
        {
            // Creates default repositories for every entity in the context, not only aggregate
            // roots.
            options.AddDefaultRepositories(includeAllEntities: true);
        });
    }
}
