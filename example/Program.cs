/*
 * Example host: stores a call log from the arguments, prints all.
 */
using Microsoft.Extensions.DependencyInjection;
using Melteria.CallCenter.EntityFrameworkCore;
using Melteria.CallCenter.PatientCallLogs;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

// Starts the ABP application, creates the database schema if missing, inserts one call log built
// from up to four command-line arguments, then prints every stored log oldest first.
using var application = await AbpApplicationFactory.CreateAsync<ExampleModule>();
await application.InitializeAsync();
var services = application.ServiceProvider;
await services.GetRequiredService<CallCenterDbContext>().Database.EnsureCreatedAsync();
// Pads args with four nulls so a[0] to a[3] always exist: given only 101 and 555, the other two
// fields stay null; extra arguments are ignored.
var a = args.Concat(new string[4]).ToArray();
await services.GetRequiredService<IRepository<PatientCallLog, Guid>>().InsertAsync(
    new() { AgentExtension = a[0], CalledPhoneNumber = a[1], PatientPhoneNumber = a[2], Comments = a[3] }, autoSave: true);
foreach (var l in services.GetRequiredService<ICallCenterDbContext>().PatientCallLogs.OrderBy(l => l.CreationTime))
    Console.WriteLine($"{l.Id} {l.CreationTime:u} {l.AgentExtension} {l.CalledPhoneNumber} {l.PatientPhoneNumber} {l.Direction} {l.Status}");
await application.ShutdownAsync();

[DependsOn(typeof(CallCenterEntityFrameworkCoreModule))]
public class ExampleModule : AbpModule { }
