/*
 * The module's jobs, on the local PostgreSQL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Melteria.CallCenter.EntityFrameworkCore;
using Melteria.CallCenter.PatientCallLogs;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;
using Xunit;

namespace Melteria.CallCenter.Tests;

[DependsOn(typeof(CallCenterEntityFrameworkCoreModule))]
public class TestModule : AbpModule { }

public class CallCenterTests
{
    /// <summary>
    /// Builds the test application with the connection string given as a command-line configuration
    /// value, then drops and recreates the database so each test starts from empty tables.
    /// </summary>
    private static async Task<IServiceProvider> StartAsync()
    {
        var application = await AbpApplicationFactory.CreateAsync<TestModule>(o => o.Configuration.CommandLineArgs =
            ["--ConnectionStrings:CallCenter=Host=localhost;Database=CallCenterTests;Username=postgres;Password=postgres"]);
        await application.InitializeAsync();
        var database = application.ServiceProvider.GetRequiredService<CallCenterDbContext>().Database;
        await database.EnsureDeletedAsync();
        await database.EnsureCreatedAsync();
        return application.ServiceProvider;
    }

    [Fact]
    public async Task StoresCallLogsAndReadsThemBack()
    {
        var services = await StartAsync();
        var repository = services.GetRequiredService<IRepository<PatientCallLog, Guid>>();
        await repository.InsertAsync(new() { AgentExtension = "101", CalledPhoneNumber = "555-0100" }, true);
        await repository.InsertAsync(new() { AgentExtension = "102", CalledPhoneNumber = "x", Direction = CallDirection.Outbound }, true);
        // Reads through a context from a new scope, so the rows come from the database rather than
        // from entities tracked by the context the repository used; ordering by extension puts 101
        // first.
        var logs = services.CreateScope().ServiceProvider.GetRequiredService<ICallCenterDbContext>().PatientCallLogs.OrderBy(l => l.AgentExtension).ToList();
        // The first log never set Direction, so Inbound here checks the default, stored as 0.
        Assert.Equal(("101", "555-0100", CallDirection.Inbound), (logs[0].AgentExtension, logs[0].CalledPhoneNumber, logs[0].Direction));
        Assert.Equal(("x", CallDirection.Outbound), (logs[1].CalledPhoneNumber, logs[1].Direction));
        // InsertAsync stamped CreationTime with the current UTC time, so it must fall within the
        // last minute.
        Assert.All(logs, l => Assert.InRange(l.CreationTime, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow));
    }

    [Fact]
    public async Task MapsTheTableAndRefusesACallLogWithoutAgentExtension()
    {
        var context = (await StartAsync()).GetRequiredService<CallCenterDbContext>();
        // GenerateCreateScript renders the DDL from the model without touching the database; each
        // fragment checks a column length, nullability, default or index column list.
        var script = context.Database.GenerateCreateScript();
        foreach (var part in new[] { "TABLE \"PatientCallLogs\"", "\"AgentExtension\" character varying(256) NOT NULL",
            "\"CalledPhoneNumber\" character varying(64) NOT NULL", "\"Direction\" integer NOT NULL DEFAULT 0",
            "(\"AgentExtension\", \"Status\")", "(\"CreationTime\")", "(\"PatientId\")" })
            Assert.Contains(part, script);
        // AgentExtension is left null, so the NOT NULL column makes the insert fail at the
        // database when saving.
        context.PatientCallLogs.Add(new() { CalledPhoneNumber = "555-0100" });
        await Assert.ThrowsAsync<DbUpdateException>(() => context.SaveChangesAsync());
    }

    [Fact]
    public void DesignTimeFactoryTakesAppSettingsElseLocalhost()
    {
        var cwd = Directory.GetCurrentDirectory();
        // An empty temporary directory has no appsettings.json, so the factory must fall back to
        // the localhost string; writing the file afterwards must switch it to Host=db.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        string ConnectionString() => new CallCenterDbContextFactory().CreateDbContext([]).Database.GetConnectionString();
        Assert.Equal("Host=localhost;Database=MelteriaRis;Username=postgres;Password=postgres", ConnectionString());
        File.WriteAllText("appsettings.json", """{"ConnectionStrings":{"CallCenter":"Host=db"}}""");
        Assert.Equal("Host=db", ConnectionString());
        Directory.SetCurrentDirectory(cwd);
    }
}
