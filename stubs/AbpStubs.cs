/*
 * Stand-in for Volo.Abp.Data, Volo.Abp.Ddd.Domain and Volo.Abp.EntityFrameworkCore: what src/ calls.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace Volo.Abp.Data
{
    public class ConnectionStringNameAttribute(string name) : Attribute { public string Name => name; }
}

namespace Volo.Abp.Domain.Entities
{
    public interface IAggregateRoot { }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    public interface IHasCreationTime { DateTime CreationTime { get; set; } }

    public abstract class CreationAuditedAggregateRoot<TKey> : IAggregateRoot, IHasCreationTime
    {
        public TKey Id { get; set; }
        public DateTime CreationTime { get; set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> { Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false); }
}

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext { }

    public class AbpEntityFrameworkCoreModule : AbpModule { }

    public abstract class AbpDbContext<TDbContext>(DbContextOptions<TDbContext> options)
        : DbContext(options), IEfCoreDbContext where TDbContext : DbContext { }

    public class EfCoreRepository<TDbContext, TEntity, TKey>(TDbContext dbContext) : IRepository<TEntity, TKey>
        where TDbContext : DbContext
    {
        public async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false)
        {
            // In this stub CreationTime is stamped from DateTime.UtcNow only on repository
            // inserts; ABP sets it, with the creator, when the DbContext saves, so entities added
            // straight to the context get it too.
            if (entity is IHasCreationTime e) e.CreationTime = DateTime.UtcNow;
            dbContext.Add(entity);
            if (autoSave) await dbContext.SaveChangesAsync();
            return entity;
        }
    }

    public class AbpDbContextRegistrationOptions
    {
        public bool? IncludeAllEntities;
        public void AddDefaultRepositories(bool includeAllEntities = false) => IncludeAllEntities = includeAllEntities;
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static void AddAbpDbContext<TDbContext>(this IServiceCollection services,
            Action<AbpDbContextRegistrationOptions> optionsBuilder) where TDbContext : DbContext
        {
            var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>().Name;
            // The stub always wires PostgreSQL here, whereas ABP leaves the database provider to
            // AbpDbContextOptions configuration.
            services.AddDbContext<TDbContext>((sp, o) => o.UseNpgsql(sp.GetRequiredService<IConfiguration>().GetConnectionString(name)));
            foreach (var i in typeof(TDbContext).GetInterfaces().Where(i => i.IsAssignableTo(typeof(IEfCoreDbContext))))
                services.AddTransient(i, sp => sp.GetRequiredService<TDbContext>());
            var options = new AbpDbContextRegistrationOptions();
            optionsBuilder(options);
            foreach (var set in typeof(TDbContext).GetProperties().Select(p => p.PropertyType)
                .Where(t => options.IncludeAllEntities is bool all && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(DbSet<>)
                    && (all || t.GenericTypeArguments[0].IsAssignableTo(typeof(IAggregateRoot)))))
            {
                var entity = set.GenericTypeArguments[0];
                var key = entity.GetProperty("Id").PropertyType;
                services.AddTransient(typeof(IRepository<,>).MakeGenericType(entity, key),
                    typeof(EfCoreRepository<,,>).MakeGenericType(typeof(TDbContext), entity, key));
            }
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public static class AbpEntityTypeBuilderExtensions
    {
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            if (b.Metadata.ClrType.IsAssignableTo(typeof(IHasCreationTime)))
                b.Property(nameof(IHasCreationTime.CreationTime)).IsRequired();
        }
    }
}
