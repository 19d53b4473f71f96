/*
 * Serves leave policies through ABP's CRUD base class, replacing the single-record and paged reads
 * with queries that inner-join each policy to its department and leave type. Create, update and
 * delete stay in the base class, and each is gated by its own permission name set in the
 * constructor. The class-level attribute gates every call. The paged read maps each joined row to
 * a DTO and copies the joined names onto it.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using AT.HRMS.Organization.Departments;
using AT.HRMS.LeaveSetting.Type;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.LeaveSetting.Policy
{
    [Authorize("HRMS.LeavePolicies")]
    public class LeavePolicyAppService
        : CrudAppService<LeavePolicy, LeavePolicyDto, int, PagedAndSortedResultRequestDto, CreateUpdateLeavePolicyDto>
    {
        private readonly ILeavePolicyRepository _leavePolicyRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly ILeaveTypeRepository _leaveTypeRepository;

        /// <summary>
        /// The policy repository is passed to the base class, which uses it for writes and for the
        /// count in GetListAsync, and is also kept in a field for the join queries.
        /// </summary>
        public LeavePolicyAppService(
            ILeavePolicyRepository leavePolicyRepository,
            IDepartmentRepository departmentRepository,
            ILeaveTypeRepository leaveTypeRepository)
            : base(leavePolicyRepository)
        {
            _leavePolicyRepository = leavePolicyRepository;
            _departmentRepository = departmentRepository;
            _leaveTypeRepository = leaveTypeRepository;
            CreatePolicyName = "HRMS.LeavePolicies.Create";
            UpdatePolicyName = "HRMS.LeavePolicies.Edit";
            DeletePolicyName = "HRMS.LeavePolicies.Delete";
        }

        public override async Task<LeavePolicyDto> GetAsync(int id)
        {
            // These are inner joins, so a policy whose DepartmentId or LeaveTypeId has no matching
            // row produces no result and is reported as not found even though the policy row
            // exists.
            var query = from policy in await _leavePolicyRepository.GetQueryableAsync()
                        join dept in await _departmentRepository.GetQueryableAsync()
                            on policy.DepartmentId equals dept.Id
                        join leaveType in await _leaveTypeRepository.GetQueryableAsync()
                            on policy.LeaveTypeId equals leaveType.Id
                        where policy.Id == id
                        select new
                        {
                            policy,
                            deptName = dept.Name,
                            typeName = leaveType.Name
                        };

            // FirstOrDefaultAsync yields null when nothing matched, and the check below turns that
            // into an EntityNotFoundException carrying the requested id.
            var result = await AsyncExecuter.FirstOrDefaultAsync(query);

            if (result?.policy == null)
                throw new Volo.Abp.Domain.Entities.EntityNotFoundException(typeof(LeavePolicy), id);

            return ObjectMapper.Map<LeavePolicy, LeavePolicyDto>(result.policy);
        }

        public override async Task<PagedResultDto<LeavePolicyDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var query = from policy in await _leavePolicyRepository.GetQueryableAsync()
                        join dept in await _departmentRepository.GetQueryableAsync()
                            on policy.DepartmentId equals dept.Id
                        join leaveType in await _leaveTypeRepository.GetQueryableAsync()
                            on policy.LeaveTypeId equals leaveType.Id
                        select new
                        {
                            policy,
                            deptName = dept.Name,
                            typeName = leaveType.Name
                        };

            // Sorting, skipping and taking are composed into the query before it runs, so only one
            // page of joined rows is loaded.
            var items = await AsyncExecuter.ToListAsync(
                query.OrderBy(NormalizeSorting(input.Sorting))
                     .Skip(input.SkipCount)
                     .Take(input.MaxResultCount)
            );

            // The joined names are assigned after mapping, so the values from the query are what
            // the caller receives in DepartmentName and LeaveTypeName.
            var dtos = items.Select(i =>
            {
                var dto = ObjectMapper.Map<LeavePolicy, LeavePolicyDto>(i.policy);
                dto.DepartmentName = i.deptName;
                dto.LeaveTypeName = i.typeName;
                return dto;
            }).ToList();

            // The count comes from the base repository over policy rows alone, without the
            // department and leave type joins.
            var totalCount = await Repository.GetCountAsync();
            return new PagedResultDto<LeavePolicyDto>(totalCount, dtos);
        }

        /// <summary>
        /// The projection wraps the entity in a member named policy, so dynamic LINQ sort strings
        /// need that prefix. For example, "Name desc" becomes "policy.Name desc", and a null or
        /// empty value falls back to sorting by policy name ascending.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "policy.Name";
            }

            return "policy." + sorting;
        }
    }
}
