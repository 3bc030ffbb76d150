/*
 * Builds the context for design-time tooling such as migrations. It reads configuration from the
 * working directory, takes the "CallCenter" connection string or a built-in localhost fallback,
 * and configures Npgsql.
 */
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace Melteria.CallCenter.EntityFrameworkCore;

public class CallCenterDbContextFactory : IDesignTimeDbContextFactory<CallCenterDbContext>
{
    public CallCenterDbContext CreateDbContext(string[] args)
    {
        var configuration = BuildConfiguration();
        // If no configuration source defines "CallCenter", a hard-coded local database is used so
        // tooling still runs.
        var connectionString = configuration.GetConnectionString("CallCenter")
            ?? "Host=localhost;Database=MelteriaRis;Username=postgres;Password=postgres";
        var builder = new DbContextOptionsBuilder<CallCenterDbContext>()
            .UseNpgsql(connectionString);
        return new CallCenterDbContext(builder.Options);
    }

    private static IConfigurationRoot BuildConfiguration()
    {
        var basePath = Directory.GetCurrentDirectory();
        var builder = new ConfigurationBuilder()
            .SetBasePath(basePath)
            .AddJsonFile("appsettings.json", optional: true);
        // Host settings are added only when the working directory has no appsettings.json of its
        // own, so a local file always wins; the path is resolved three folders up from the working
        // directory.
        if (!File.Exists(Path.Combine(basePath, "appsettings.json")) &&
            File.Exists(Path.Combine(basePath, "../../../host/Melteria.Ris.Web.Host/appsettings.json")))
            builder.AddJsonFile(Path.Combine(basePath, "../../../host/Melteria.Ris.Web.Host/appsettings.json"), optional: true);
        return builder.Build();
    }
}
