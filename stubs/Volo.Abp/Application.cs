// Stand-in for Volo.Abp.Ddd.Application(.Contracts), Volo.Abp.ObjectMapping and Volo.Abp.AutoMapper
// (not served): DTO bases, ApplicationService and CrudAppService, with ObjectMapper handing on to
// AutoMapper and AsyncExecuter handing on to EF Core's async LINQ. Written from this program's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Auditing;
using Volo.Abp.Authorization;
using Volo.Abp.AutoMapper;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Linq;
using Volo.Abp.MultiTenancy;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Application.Dtos
{
    [Serializable]
    public class EntityDto<TKey>
    {
        public TKey Id { get; set; } = default!;
    }

    [Serializable]
    public class FullAuditedEntityDto<TKey> : EntityDto<TKey>
    {
        public DateTime CreationTime { get; set; }
        public Guid? CreatorId { get; set; }
        public DateTime? LastModificationTime { get; set; }
        public Guid? LastModifierId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid? DeleterId { get; set; }
        public DateTime? DeletionTime { get; set; }
    }

    [Serializable]
    public class PagedResultRequestDto
    {
        /// <summary>
        /// No range checks here, unlike ABP, whose paged input refuses a MaxResultCount under 1 or
        /// over its MaxMaxResultCount (1000 by default) and a negative SkipCount.
        /// </summary>
        public virtual int MaxResultCount { get; set; } = 10;
        public virtual int SkipCount { get; set; }
    }

    [Serializable]
    public class PagedAndSortedResultRequestDto : PagedResultRequestDto
    {
        public virtual string? Sorting { get; set; }
    }

    [Serializable]
    public class ListResultDto<T>
    {
        public IReadOnlyList<T> Items { get; set; } = new List<T>();

        public ListResultDto()
        {
        }

        public ListResultDto(IReadOnlyList<T> items)
        {
            Items = items;
        }
    }

    [Serializable]
    public class PagedResultDto<T> : ListResultDto<T>
    {
        public long TotalCount { get; set; }

        public PagedResultDto()
        {
        }

        public PagedResultDto(long totalCount, IReadOnlyList<T> items) : base(items)
        {
            TotalCount = totalCount;
        }
    }
}

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
    }
}

namespace Volo.Abp.AutoMapper
{
    /// <summary>Collects the AutoMapper profiles of the assemblies that modules name.</summary>
    public class AbpAutoMapperOptions
    {
        public List<Type> Profiles { get; } = new();

        public void AddMaps<TModule>()
        {
            Profiles.AddRange(typeof(TModule).Assembly.GetTypes().Where(t => typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract));
        }
    }

    public class AutoMapperObjectMapper : IObjectMapper, ISingletonDependency
    {
        private readonly IMapper _mapper;

        public AutoMapperObjectMapper(IOptions<AbpAutoMapperOptions> options)
        {
            _mapper = new MapperConfiguration(cfg => options.Value.Profiles.ForEach(cfg.AddProfile)).CreateMapper();
        }

        public TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => _mapper.Map(source, destination);
    }
}

namespace Volo.Abp.Linq
{
    public interface IAsyncQueryableExecuter
    {
        Task<List<T>> ToListAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
        Task<T?> FirstOrDefaultAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
        Task<T?> LastOrDefaultAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
        Task<int> CountAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
        Task<long> LongCountAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
    }

    /// <summary>Hands each call on to EF Core's async LINQ.</summary>
    public class EfCoreAsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
    {
        /// <summary>
        /// Always hands the query to EF Core, so a query that is not EF Core's fails here, while
        /// ABP's executer falls back to running such a query synchronously.
        /// </summary>
        public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default) =>
            EntityFrameworkQueryableExtensions.ToListAsync(queryable, cancellationToken);

        public Task<T?> FirstOrDefaultAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default) =>
            EntityFrameworkQueryableExtensions.FirstOrDefaultAsync(queryable, cancellationToken);

        public Task<T?> LastOrDefaultAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default) =>
            EntityFrameworkQueryableExtensions.LastOrDefaultAsync(queryable, cancellationToken);

        public Task<int> CountAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default) =>
            EntityFrameworkQueryableExtensions.CountAsync(queryable, cancellationToken);

        public Task<long> LongCountAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default) =>
            EntityFrameworkQueryableExtensions.LongCountAsync(queryable, cancellationToken);
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService
    {
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        /// <summary>Set by the controller activator, as ABP's property injection sets it.</summary>
        public IAbpLazyServiceProvider LazyServiceProvider { get; set; } = default!;

        protected Type? LocalizationResource { get; set; }

        protected IObjectMapper ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper>();
        protected IAsyncQueryableExecuter AsyncExecuter => LazyServiceProvider.LazyGetRequiredService<IAsyncQueryableExecuter>();
        protected ICurrentTenant CurrentTenant => LazyServiceProvider.LazyGetRequiredService<ICurrentTenant>();
        protected ILogger Logger => LazyServiceProvider.LazyGetRequiredService<ILoggerFactory>().CreateLogger(GetType().FullName!);
        protected IAuthorizationService AuthorizationService => LazyServiceProvider.LazyGetRequiredService<IAuthorizationService>();

        protected virtual async Task CheckPolicyAsync(string? policyName)
        {
            if (string.IsNullOrEmpty(policyName))
            {
                return;
            }
            var principal = LazyServiceProvider.LazyGetRequiredService<Microsoft.AspNetCore.Http.IHttpContextAccessor>().HttpContext?.User ?? new ClaimsPrincipal();
            if (!(await AuthorizationService.AuthorizeAsync(principal, null, policyName)).Succeeded)
            {
                throw new AbpAuthorizationException($"Authorization failed! Given policy has not granted: {policyName}");
            }
        }
    }

    public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateUpdateInput>
        : ApplicationService
        where TEntity : class, IEntity<TKey>
    {
        protected IRepository<TEntity, TKey> Repository { get; }

        protected string? GetPolicyName { get; set; }
        protected string? GetListPolicyName { get; set; }
        protected string? CreatePolicyName { get; set; }
        protected string? UpdatePolicyName { get; set; }
        protected string? DeletePolicyName { get; set; }

        protected CrudAppService(IRepository<TEntity, TKey> repository)
        {
            Repository = repository;
        }

        public virtual async Task<TEntityDto> GetAsync(TKey id)
        {
            await CheckPolicyAsync(GetPolicyName);
            return ObjectMapper.Map<TEntity, TEntityDto>(await Repository.GetAsync(id));
        }

        public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
        {
            await CheckPolicyAsync(GetListPolicyName);
            var query = await Repository.GetQueryableAsync();
            var totalCount = await AsyncExecuter.CountAsync(query);
            query = ApplySorting(query, input);
            if (input is PagedResultRequestDto paged)
            {
                query = query.Skip(paged.SkipCount).Take(paged.MaxResultCount);
            }
            var entities = await AsyncExecuter.ToListAsync(query);
            return new PagedResultDto<TEntityDto>(totalCount, entities.Select(ObjectMapper.Map<TEntity, TEntityDto>).ToList());
        }

        public virtual async Task<TEntityDto> CreateAsync(TCreateUpdateInput input)
        {
            await CheckCreatePolicyAsync();
            // Maps the input straight to a new entity; ABP's CrudAppService also sets TenantId on
            // an IMultiTenant entity from the current tenant, which this stub does not.
            var entity = ObjectMapper.Map<TCreateUpdateInput, TEntity>(input);
            await Repository.InsertAsync(entity, autoSave: true);
            return ObjectMapper.Map<TEntity, TEntityDto>(entity);
        }

        public virtual async Task<TEntityDto> UpdateAsync(TKey id, TCreateUpdateInput input)
        {
            await CheckUpdatePolicyAsync();
            var entity = await Repository.GetAsync(id);
            ObjectMapper.Map(input, entity);
            await Repository.UpdateAsync(entity, autoSave: true);
            return ObjectMapper.Map<TEntity, TEntityDto>(entity);
        }

        public virtual async Task DeleteAsync(TKey id)
        {
            await CheckDeletePolicyAsync();
            await Repository.DeleteAsync(id);
        }

        protected virtual Task CheckCreatePolicyAsync() => CheckPolicyAsync(CreatePolicyName);
        protected virtual Task CheckUpdatePolicyAsync() => CheckPolicyAsync(UpdatePolicyName);
        protected virtual Task CheckDeletePolicyAsync() => CheckPolicyAsync(DeletePolicyName);

        /// <summary>The input's Sorting when given, else the newest first (by id where there is no creation time).</summary>
        protected virtual IQueryable<TEntity> ApplySorting(IQueryable<TEntity> query, TGetListInput input)
        {
            if (input is PagedAndSortedResultRequestDto sorted && !string.IsNullOrWhiteSpace(sorted.Sorting))
            {
                return query.OrderBy(sorted.Sorting);
            }
            return typeof(IHasCreationTime).IsAssignableFrom(typeof(TEntity))
                ? query.OrderByDescending(e => ((IHasCreationTime)e).CreationTime)
                : query.OrderBy(e => e.Id);
        }
    }
}

namespace Volo.Abp.Authorization
{
    public class AbpAuthorizationException : AbpException
    {
        public AbpAuthorizationException(string message) : base(message)
        {
        }
    }
}
