/*
 * The ABP module of the call-centre domain layer.
 */
using Volo.Abp.Modularity;

namespace Melteria.CallCenter;

public class CallCenterDomainModule : AbpModule
{
}
