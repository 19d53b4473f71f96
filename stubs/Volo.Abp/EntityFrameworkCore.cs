// Stand-in for Volo.Abp.EntityFrameworkCore (not served): AbpDbContext (auditing, soft delete and
// tenant filters on EF Core) and EfCoreRepository, registered for every DbSet of a context.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.EntityFrameworkCore
{
    /// <summary>What the unit of work saves at the end of an app-service call.</summary>
    public interface IAbpEfCoreDbContext
    {
        DatabaseFacade Database { get; }
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    public abstract class AbpDbContext<TDbContext> : DbContext, IAbpEfCoreDbContext where TDbContext : DbContext
    {
        protected AbpDbContext(DbContextOptions<TDbContext> options) : base(options)
        {
        }

        protected Guid? CurrentTenantId => this.GetService<ICurrentTenant>().Id;

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            var configure = typeof(AbpDbContext<TDbContext>).GetMethod(nameof(ConfigureFilters), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!;
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(t => t.BaseType == null).ToList())
            {
                configure.MakeGenericMethod(entityType.ClrType).Invoke(this, new object[] { modelBuilder });
            }
        }

        /// <summary>Soft-deleted rows and other tenants' rows are left out of every query.</summary>
        private void ConfigureFilters<TEntity>(ModelBuilder modelBuilder) where TEntity : class
        {
            // These filters are always on; ABP builds its filters on IDataFilter, so a caller can
            // switch soft delete or tenancy off for a scope, which nothing here allows.
            var softDelete = typeof(ISoftDelete).IsAssignableFrom(typeof(TEntity));
            var multiTenant = typeof(IMultiTenant).IsAssignableFrom(typeof(TEntity));
            if (softDelete && multiTenant)
            {
                modelBuilder.Entity<TEntity>().HasQueryFilter(e => !EF.Property<bool>(e, "IsDeleted") && EF.Property<Guid?>(e, "TenantId") == CurrentTenantId);
            }
            else if (softDelete)
            {
                modelBuilder.Entity<TEntity>().HasQueryFilter(e => !EF.Property<bool>(e, "IsDeleted"));
            }
            else if (multiTenant)
            {
                modelBuilder.Entity<TEntity>().HasQueryFilter(e => EF.Property<Guid?>(e, "TenantId") == CurrentTenantId);
            }
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            ApplyAbpConcepts();
            return base.SaveChanges(acceptAllChangesOnSuccess);
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            ApplyAbpConcepts();
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }

        /// <summary>Creation and modification times, the tenant of a new row, and soft delete.</summary>
        private void ApplyAbpConcepts()
        {
            // Unlike ABP, no Guid id is generated for a new entity and CreatorId, LastModifierId
            // and DeleterId stay unset; times come from DateTime.Now rather than ABP's clock.
            foreach (var entry in ChangeTracker.Entries().ToList())
            {
                switch (entry.State)
                {
                    case EntityState.Added:
                        if (entry.Entity is IHasCreationTime created && created.CreationTime == default)
                        {
                            created.CreationTime = DateTime.Now;
                        }
                        if (entry.Entity is IMultiTenant { TenantId: null })
                        {
                            entry.Property("TenantId").CurrentValue = CurrentTenantId;
                        }
                        break;
                    case EntityState.Modified:
                        if (entry.Entity is IHasModificationTime modified)
                        {
                            modified.LastModificationTime = DateTime.Now;
                        }
                        break;
                    case EntityState.Deleted when entry.Entity is ISoftDelete:
                        entry.State = EntityState.Modified;
                        entry.Property("IsDeleted").CurrentValue = true;
                        if (entry.Entity is IHasDeletionTime deleted)
                        {
                            deleted.DeletionTime = DateTime.Now;
                        }
                        break;
                }
            }
        }
    }

    public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
        where TDbContext : DbContext
        where TEntity : class, IEntity<TKey>
    {
        protected TDbContext DbContext { get; }
        protected DbSet<TEntity> DbSet => DbContext.Set<TEntity>();

        public EfCoreRepository(TDbContext dbContext)
        {
            DbContext = dbContext;
        }

        public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(DbSet);

        public Task<IQueryable<TEntity>> WithDetailsAsync(params Expression<Func<TEntity, object>>[] propertySelectors) =>
            Task.FromResult(propertySelectors.Aggregate<Expression<Func<TEntity, object>>, IQueryable<TEntity>>(DbSet, (query, selector) => query.Include(selector)));

        public async Task<TEntity> GetAsync(TKey id, bool includeDetails = true) =>
            await FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

        public async Task<TEntity> GetAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true) =>
            await FindAsync(predicate) ?? throw new EntityNotFoundException(typeof(TEntity));

        /// <summary>
        /// Every method here ignores includeDetails, so nothing is loaded beyond the row unless the
        /// caller uses WithDetailsAsync; ABP applies the entity's configured default includes when
        /// it is true.
        /// </summary>
        public Task<TEntity?> FindAsync(TKey id, bool includeDetails = true) => FindAsync(IdEquals(id));

        /// <summary>
        /// Takes the first match, while ABP's FindAsync and GetAsync by predicate use
        /// SingleOrDefault and throw when more than one row matches.
        /// </summary>
        public Task<TEntity?> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true) => DbSet.FirstOrDefaultAsync(predicate);

        public Task<TEntity?> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate) => DbSet.FirstOrDefaultAsync(predicate);

        public Task<List<TEntity>> GetListAsync(bool includeDetails = false) => DbSet.ToListAsync();

        public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false) => DbSet.Where(predicate).ToListAsync();

        public Task<long> GetCountAsync() => DbSet.LongCountAsync();

        public Task<int> CountAsync() => DbSet.CountAsync();

        public Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate) => DbSet.AnyAsync(predicate);

        public async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false)
        {
            await DbSet.AddAsync(entity);
            await SaveAsync(autoSave);
            return entity;
        }

        public async Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false)
        {
            await DbSet.AddRangeAsync(entities);
            await SaveAsync(autoSave);
        }

        public async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false)
        {
            DbSet.Update(entity);
            await SaveAsync(autoSave);
            return entity;
        }

        public async Task UpdateManyAsync(IEnumerable<TEntity> entities, bool autoSave = false)
        {
            DbSet.UpdateRange(entities);
            await SaveAsync(autoSave);
        }

        public async Task DeleteAsync(TKey id, bool autoSave = false)
        {
            var entity = await FindAsync(id);
            if (entity != null)
            {
                await DeleteAsync(entity, autoSave);
            }
        }

        public async Task DeleteAsync(TEntity entity, bool autoSave = false)
        {
            DbSet.Remove(entity);
            await SaveAsync(autoSave);
        }

        public async Task DeleteAsync(Expression<Func<TEntity, bool>> predicate, bool autoSave = false)
        {
            DbSet.RemoveRange(await DbSet.Where(predicate).ToListAsync());
            await SaveAsync(autoSave);
        }

        private async Task SaveAsync(bool autoSave)
        {
            if (autoSave)
            {
                await DbContext.SaveChangesAsync();
            }
        }

        private static Expression<Func<TEntity, bool>> IdEquals(TKey id)
        {
            var entity = Expression.Parameter(typeof(TEntity), "e");
            var key = Expression.Property(Expression.Constant(new { id }), "id");
            return Expression.Lambda<Func<TEntity, bool>>(Expression.Equal(Expression.Property(entity, nameof(IEntity<TKey>.Id)), key), entity);
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpEfCoreServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the context for the unit of work and the IRepository types for the entity of each of its
        /// DbSets, where no custom repository of the module already serves it.
        /// </summary>
        public static IServiceCollection AddAbpDbContext<TDbContext>(this IServiceCollection services) where TDbContext : DbContext, IAbpEfCoreDbContext
        {
            services.AddScoped<IAbpEfCoreDbContext>(sp => sp.GetRequiredService<TDbContext>());
            // Every DbSet gets repositories here, and Single throws when its entity does not
            // implement IEntity<> exactly once; ABP registers default repositories only through
            // AddDefaultRepositories, and only for aggregate roots unless all entities are asked
            // for.
            foreach (var property in typeof(TDbContext).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                var entityType = property.PropertyType.GenericTypeArguments[0];
                var keyType = entityType.GetInterfaces().Single(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntity<>)).GenericTypeArguments[0];
                var repository = typeof(EfCoreRepository<,,>).MakeGenericType(typeof(TDbContext), entityType, keyType);
                services.TryAddTransient(typeof(IRepository<,>).MakeGenericType(entityType, keyType), repository);
                services.TryAddTransient(typeof(IRepository<>).MakeGenericType(entityType), repository);
            }
            return services;
        }
    }
}
