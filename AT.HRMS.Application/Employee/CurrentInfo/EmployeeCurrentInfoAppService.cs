/*
 * Reads employee current info records joined to employment type, pay grade, status, shift and
 * employee tables, so each record comes back with display names beside its foreign keys. GetAsync
 * builds the joined query and then filters it to one id. GetListAsync builds the same query,
 * filters it by employee, sorts it and pages it. The sort string passes through NormalizeSorting,
 * which checks each key against the entity's properties and adds the prefix the joined query
 * needs. Both reads project the whole entity together with the looked-up names and map them to the
 * DTO after the query runs. Create, update and delete come from the base CRUD service and are
 * guarded by the policies set in the constructor.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.LeaveSetting.WorkingDay;
using AT.HRMS.Organization.Shifts;
using AT.HRMS.Permissions;
using JetBrains.Annotations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Domain.Repositories;
using AT.HRMS.Employee.PayGrades;
using AT.HRMS.Employee.EmploymentTypes;
using AT.HRMS.Employee.States;
namespace AT.HRMS.Employee.CurrentInfo
{
    [Authorize(HRMSPermissions.EmployeeCurrentInfos.Default)]
    public class EmployeeCurrentInfoAppService :
    CrudAppService<
        EmployeeCurrentInfo,
        EmployeeCurrentInfoDto,
        int,
        EmployeeIdPagedAndSortedResultRequestDto,
        CreateUpdateEmployeeCurrentInfoDto>,
        IEmployeeCurrentInfoService
    {
        /// <summary>
        /// Kept as its specific repository type, in addition to the base class's repository, so the
        /// joins can start from its queryable.
        /// </summary>
        private readonly IEmployeeCurrentInfoRepository _employeeCurrentInfoRepository;
        private readonly IRepository<EmploymentType> _employmentTypeRepository;
        private readonly IRepository<EmployeePayGrade> _employeePayGradeRepository;
        private readonly IRepository<EmployeeStatus> _employeeStatusRepository;
        /// <summary>
        /// Used for five separate joins: supervisor, indirect supervisor and three approvers all
        /// point at employee rows.
        /// </summary>
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IShiftRepository _shiftRepository;
        private readonly ILeaveWorkingDayRepository _leaveWorkingDayRepository;



        public EmployeeCurrentInfoAppService(
            IEmployeeCurrentInfoRepository employeeCurrentInfoRepository,
            IRepository<EmploymentType> employmentTypeRepository,
            IRepository<EmployeePayGrade> employeePayGradeRepository,
            IRepository<EmployeeStatus> employeeStatusRepository,
            IEmployeeRepository employeeRepository,
            IShiftRepository shiftRepository,
            ILeaveWorkingDayRepository leaveWorkingDayRepository                  
            )
            : base(employeeCurrentInfoRepository)
        {
            _employeeCurrentInfoRepository = employeeCurrentInfoRepository;
            _employmentTypeRepository = employmentTypeRepository;
            _employeePayGradeRepository = employeePayGradeRepository;
            _employeeStatusRepository = employeeStatusRepository;
            _employeeRepository = employeeRepository;
            _shiftRepository=shiftRepository;
            _leaveWorkingDayRepository = leaveWorkingDayRepository;

            // The base CRUD methods check these policies on writes; reads need only the
            // class-level default permission.
            CreatePolicyName = HRMSPermissions.EmployeeCurrentInfos.Create;
            UpdatePolicyName = HRMSPermissions.EmployeeCurrentInfos.Edit;
            DeletePolicyName = HRMSPermissions.EmployeeCurrentInfos.Delete;

        }

        // বিবরণ প্রদর্শন করার জন্য (Join সহ)
        public override async Task<EmployeeCurrentInfoDto> GetAsync(int id)
        {
            // কুয়েরিবল সোর্স থেকে ডাটা আনা (Execute হয়নি এখনো)
            var currentInfoQuery = await _employeeCurrentInfoRepository.GetQueryableAsync();
            // These calls only fetch queryables; nothing reaches the database until AsyncExecuter
            // runs the composed query below.
            var employmentTypeQuery = await _employmentTypeRepository.GetQueryableAsync();
            var payGradeQuery = await _employeePayGradeRepository.GetQueryableAsync();
            var statusQuery = await _employeeStatusRepository.GetQueryableAsync();
            var employeeQuery = await _employeeRepository.GetQueryableAsync();
            var shiftQuery = await _shiftRepository.GetQueryableAsync();
            var leaveWorkingDayQuery = await _leaveWorkingDayRepository.GetQueryableAsync();

            // Each from with Where and DefaultIfEmpty is a left outer join, so a record with a
            // missing or unmatched lookup id is still returned and that name comes back null. For
            // example, a record with no ApprovalId3 match yields approval3Name null, and the
            // record is kept.
            var query = from current in currentInfoQuery
                        from eType in employmentTypeQuery.Where(x => x.Id == current.EmploymentTypeId).DefaultIfEmpty()
                        from grade in payGradeQuery.Where(x => x.Id == current.PayGradeId).DefaultIfEmpty()
                        from status in statusQuery.Where(x => x.Id == current.StatusId).DefaultIfEmpty()
                        from shift in shiftQuery.Where(x => x.Id == current.ShiftId).DefaultIfEmpty()
                        from supervisor in employeeQuery.Where(x => x.Id == current.SupervisorId).DefaultIfEmpty()
                        from iSupervisor in employeeQuery.Where(x => x.Id == current.IndirectSupervisorId).DefaultIfEmpty()
                        from approval1 in employeeQuery.Where(x => x.Id == current.ApprovalId1).DefaultIfEmpty()
                        from approval2 in employeeQuery.Where(x => x.Id == current.ApprovalId2).DefaultIfEmpty()
                        from approval3 in employeeQuery.Where(x => x.Id == current.ApprovalId3).DefaultIfEmpty()
                        select new
                        {
                            // The entity is projected whole so it can be filtered by Id here and
                            // sorted by its properties in GetListAsync, then mapped to the DTO.
                            current,
                            eTypeName = eType.Name,
                            gradeName = grade.Name,
                            statusName = status.Name,
                            shiftName = shift.Name,
                            supervisorName = supervisor.Name,
                            indirectSupervisorName = iSupervisor.Name,
                            approval1Name = approval1.Name,
                            approval2Name = approval2.Name,
                            approval3Name = approval3.Name
                        };

            // সরাসরি Id ভ্যালু দিয়ে ফিল্টার করা
            var result = await AsyncExecuter.FirstOrDefaultAsync(query.Where(x => x.current.Id == id));

            // FirstOrDefaultAsync returns null when no row has this id, and that is reported to
            // the caller as a user-facing error.
            if (result == null) throw new UserFriendlyException("Record Not Found!");

            // The mapper fills the DTO from the entity alone; the joined names come from other
            // tables, so they are copied on afterwards.
            var dto = ObjectMapper.Map<EmployeeCurrentInfo, EmployeeCurrentInfoDto>(result.current);
            dto.EmploymenTypeName = result.eTypeName;
            dto.PayGradeName = result.gradeName;
            dto.StatusName = result.statusName;
            dto.ShiftName = result.shiftName;
            dto.SupervisorName = result.supervisorName;
            dto.IndirectSupervisorName = result.indirectSupervisorName;
            dto.ApprovalId1Name = result.approval1Name;
            dto.ApprovalId2Name = result.approval2Name;
            dto.ApprovalId3Name = result.approval3Name;
            return dto;
        }

        // লিস্ট এবং রেজাল্ট গ্রিডের জন্য
        public override async Task<PagedResultDto<EmployeeCurrentInfoDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            // Same joined query as GetAsync; the two must be changed together to keep detail and
            // list results consistent.
            var currentInfoQuery = await _employeeCurrentInfoRepository.GetQueryableAsync();
            var employmentTypeQuery = await _employmentTypeRepository.GetQueryableAsync();
            var payGradeQuery = await _employeePayGradeRepository.GetQueryableAsync();
            var statusQuery = await _employeeStatusRepository.GetQueryableAsync();
            var employeeQuery = await _employeeRepository.GetQueryableAsync();
            var shiftQuery = await _shiftRepository.GetQueryableAsync();
            var leaveWorkingDayQuery = await _leaveWorkingDayRepository.GetQueryableAsync();

            var query = from current in currentInfoQuery
                        from eType in employmentTypeQuery.Where(x => x.Id == current.EmploymentTypeId).DefaultIfEmpty()
                        from grade in payGradeQuery.Where(x => x.Id == current.PayGradeId).DefaultIfEmpty()
                        from status in statusQuery.Where(x => x.Id == current.StatusId).DefaultIfEmpty()
                        from shift in shiftQuery.Where(x => x.Id == current.ShiftId).DefaultIfEmpty()
                        from supervisor in employeeQuery.Where(x => x.Id == current.SupervisorId).DefaultIfEmpty()
                        from iSupervisor in employeeQuery.Where(x => x.Id == current.IndirectSupervisorId).DefaultIfEmpty()
                        from approval1 in employeeQuery.Where(x => x.Id == current.ApprovalId1).DefaultIfEmpty()
                        from approval2 in employeeQuery.Where(x => x.Id == current.ApprovalId2).DefaultIfEmpty()
                        from approval3 in employeeQuery.Where(x => x.Id == current.ApprovalId3).DefaultIfEmpty()
                        select new
                        {
                            current,
                            eTypeName = eType.Name,
                            gradeName = grade.Name,
                            statusName = status.Name,
                            shiftName = shift.Name,
                            supervisorName = supervisor.Name,
                            indirectSupervisorName = iSupervisor.Name,
                            approval1Name = approval1.Name,
                            approval2Name = approval2.Name,
                            approval3Name = approval3.Name
                        };

            // সার্চ এবং ফিল্টার লজিক
            var searchData = query
                .WhereIf(input.EmployeeId > 0, x => x.current.EmployeeId == input.EmployeeId);

            // ডাটা পেজিনেট এবং লিস্টে কনভার্ট করা
            var records = await AsyncExecuter.ToListAsync(
                searchData
                    .OrderBy(NormalizeSorting(input.Sorting)) // "current." উপসর্গ সহ সর্টিং
                    .PageBy(input.SkipCount, input.MaxResultCount)
            );

            // Entity থেকে DTO এবং অন্যান্য নাম ম্যাপ করা
            var dtos = records.Select(i =>
            {
                // Mapping runs in memory on the fetched rows, after ToListAsync, so the mapper is
                // never translated into SQL.
                var dto = ObjectMapper.Map<EmployeeCurrentInfo, EmployeeCurrentInfoDto>(i.current);
                dto.EmploymenTypeName = i.eTypeName;
                dto.PayGradeName = i.gradeName;
                dto.StatusName = i.statusName;
                dto.ShiftName = i.shiftName;
                dto.SupervisorName = i.supervisorName;
                dto.IndirectSupervisorName = i.indirectSupervisorName;
                dto.ApprovalId1Name = i.approval1Name;
                dto.ApprovalId2Name = i.approval2Name;
                dto.ApprovalId3Name = i.approval3Name;

                return dto;
            }).ToList();

            // মোট কাউন্ট
            var totalCount = await AsyncExecuter.CountAsync(searchData);

            return new PagedResultDto<EmployeeCurrentInfoDto>(totalCount, dtos);
        }

        // সর্টিং নর্মালাইজেশন হেল্পার
        private static string NormalizeSorting(string sorting)
        {
            // With no sort requested, the list falls back to this default key.
            if (sorting.IsNullOrEmpty()) return "current.Name";

            var clauses = new List<string>();
            // Splits on commas, trimming and dropping empty entries; "employeeId desc, , id" gives
            // the two parts "employeeId desc" and "id".
            foreach (var part in sorting.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
            {
                var tokens = part.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Each clause must be a property name, optionally followed by one direction word;
                // anything longer, such as "id desc extra", is rejected.
                if (tokens.Length == 0 || tokens.Length > 2) throw new UserFriendlyException("Invalid sorting!");

                // The property is resolved by reflection, ignoring case, so only public instance
                // properties of the entity can reach the dynamic sort expression, and
                // property.Name restores their declared casing.
                var property = typeof(EmployeeCurrentInfo).GetProperty(
                    tokens[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null) throw new UserFriendlyException("Invalid sorting!");

                var direction = string.Empty;
                if (tokens.Length == 2)
                {
                    var dir = tokens[1].ToLowerInvariant();
                    // Only these four direction words are accepted, in any letter case; for
                    // example, "DESC" becomes " desc".
                    if (dir != "asc" && dir != "desc" && dir != "ascending" && dir != "descending")
                        throw new UserFriendlyException("Invalid sorting!");
                    direction = " " + dir;
                }

                // For example, "employeeid DESC" becomes "current.EmployeeId desc".
                clauses.Add($"current.{property.Name}{direction}");
            }

            // Reached when the input holds only separators, such as " , ", which leaves no clauses
            // after splitting.
            if (clauses.Count == 0) return "current.Name";
            // Clauses are rejoined with commas so several sort keys apply in the order given.
            return string.Join(", ", clauses);
        }

    }

}
