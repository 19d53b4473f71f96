/*
 * Serves create, read, update and delete of employee dependents, with reads returning each
 * dependent along with the name of its relation. Every call needs the class-level permission, and
 * create, update and delete each need a further policy set in the constructor. Both reads join
 * dependents to relation rows on the relation id. The list read filters by employee, counts the
 * filtered rows, then sorts and pages them. Sorting goes through dynamic LINQ on the joined rows,
 * so the sort text is prefixed to reach the dependent's properties.
 */
using AT.HRMS.Employee.Depandents;
using AT.HRMS.Employee.Employees;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Depandents
{
    [Authorize("HRMS.EmployeeDepandents")]
    public class EmployeeDepandentAppService : CrudAppService<
			  EmployeeDepandent, //The EmployeeDepandent entity
			  EmployeeDepandentDto, //The EmployeeDepandent DTO used to show dependents to a client
			  int, //The primary key of the EmployeeDepandent entity
			  EmployeeIdPagedAndSortedResultRequestDto, //Used for paging/sorting/filtering
			  CreateUpdateEmployeeDepandentDto>,IEmployeeDepandentService

    {

        private readonly IEmployeeDepandentRepository _employeeDepandentRepository;
        /// <summary>
        /// Read only for the join that supplies the relation name; dependents themselves go through
        /// the base Repository.
        /// </summary>
        private readonly IRepository<AT.HRMS.DependentRelations.DepandentRelation, int> _depandentRelationRepository;
        public EmployeeDepandentAppService(IEmployeeDepandentRepository employeeDepandentRepository, IRepository<AT.HRMS.DependentRelations.DepandentRelation, int> depandentRelationRepository)
          : base(employeeDepandentRepository)
        {
            _employeeDepandentRepository = employeeDepandentRepository;
            _depandentRelationRepository = depandentRelationRepository;

            // The base CrudAppService checks these policies on create, update and delete, on top
            // of the class-level one.
            CreatePolicyName = "HRMS.EmployeeDepandents.Create";
            UpdatePolicyName = "HRMS.EmployeeDepandents.Edit";
            DeletePolicyName = "HRMS.EmployeeDepandents.Delete";
        }

        public override async Task<EmployeeDepandentDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();

            var depandentRelationQueryable = await _depandentRelationRepository.GetQueryableAsync();

            // This is an inner join, so a dependent whose DependentRelationId matches no relation
            // row yields nothing and GetAsync reports it as not found.
            var query = from dependent in queryable
                        join depandentRelation in depandentRelationQueryable on dependent.DependentRelationId equals depandentRelation.Id
                        where dependent.Id == id
                        select new { dependent = dependent, DependentRelationIdName = depandentRelation.Name };


            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            if (queryResult == null)
            {
                // Thrown in the same way as a missing id, so callers cannot tell a missing
                // dependent from one without a matching relation.
                throw new EntityNotFoundException(typeof(EmployeeDepandent), id);
            }

            // The mapper maps only the entity, so the relation name from the join is copied onto
            // the DTO afterwards.
            var dto = ObjectMapper.Map<EmployeeDepandent, EmployeeDepandentDto>(queryResult.dependent);
            dto.DependentRelationIdName = queryResult.DependentRelationIdName;
            return dto;
        }

        public override async Task<PagedResultDto<EmployeeDepandentDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            //Get the IQueryable<EmployeeDepandent> from the repository
            var queryable = await Repository.GetQueryableAsync();

            var depandentRelationQueryable = await _depandentRelationRepository.GetQueryableAsync();

            // The same inner join as in GetAsync, so dependents without a matching relation are
            // left out of both the page and the total count.
            var query = from dependent in queryable
                        join depandentRelation in depandentRelationQueryable on dependent.DependentRelationId equals depandentRelation.Id
                        select new { dependent, DependentRelationIdName = depandentRelation.Name };

            //Filtering
            if (input.EmployeeId > 0)
            {
                // An EmployeeId of 0 or less adds no filter, and dependents of all employees are
                // returned.
                query = query
                 .Where(e=>e.dependent.EmployeeId == input.EmployeeId);
            }

            //Get the total count with another query
            var totalCount = await AsyncExecuter.CountAsync(query);

            //Paging
            query = query
                .OrderBy(NormalizeSorting(input.Sorting))
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount);

            //Execute the query and get a list
            var list = await AsyncExecuter.ToListAsync(query);

            //Convert the entities to DTOs
            var dependentDtos = list.Select(i =>
            {
                // Mapping runs in memory on the materialized page, after the query has run.
                var dto = ObjectMapper.Map<EmployeeDepandent, EmployeeDepandentDto>(i.dependent);
                dto.DependentRelationIdName = i.DependentRelationIdName;
                return dto;
            }).ToList();

            return new PagedResultDto<EmployeeDepandentDto>(
                totalCount,
                dependentDtos
            );
        }

        /// <summary>
        /// Prefixes the requested sort with "dependent."; a null or empty value becomes
        /// "dependent.Name".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"dependent.{nameof(EmployeeDepandent.Name)}";
            }

            // A sort such as "Name desc" becomes "dependent.Name desc", because each joined row
            // holds the entity in its dependent member.
            return $"dependent.{sorting}";
        }




    }
}
