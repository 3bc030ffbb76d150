/*
 * The shared EF Core module.
 */
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Melteria.Shared.EntityFrameworkCore;

[DependsOn(typeof(AbpEntityFrameworkCoreModule))]
public class sharedEntityFrameworkCoreModule : AbpModule
{
}
