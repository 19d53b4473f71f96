/*
 * Exposes employee records through the ABP CRUD application service, enriching reads with lookup
 * names and generating employee codes on create. The list and single-item reads left-join the
 * employee query to designation, department, gender, marital status, blood group and branch, then
 * copy each joined name onto the mapped DTO, using an empty string where no match exists. List
 * sorting arrives as a client string and is checked against Employee properties before being
 * handed to dynamic LINQ. Create requires branch and department, builds a code from their codes
 * plus a serial taken from the most recent coded employee, and then defers to the base create.
 */
using System.Linq.Dynamic.Core;
using System.Reflection;
using AT.HRMS.Employee.BloodGroups;
using AT.HRMS.Genders;
using AT.HRMS.MaritalStatus;
using AT.HRMS.Organization.BranchInformation.Branches;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Organization.Designations;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.Employees
{
    [Authorize("HRMS.Employees")]
    public class EmployeeAppService : CrudAppService<
        Employee,
        EmployeeDto,
        int,
        PagedAndSortedResultRequestDto,
        CreateUpdateEmployeeDto>, IEmployeeApplicationService
    {
        /// <summary>
        /// Lookup repositories are used only to build the joined queries and, for branch and
        /// department, to resolve the parts of a new employee code.
        /// </summary>
        private readonly IEmployeeRepository _employeeRepository;
        private readonly IDesgnationRepository _desgnationRepository;
        private readonly IDepartmentRepository _departmentRepository;
        private readonly IRepository<Gender, int> _genderRepository;
        private readonly IRepository<MaritalStatus.MaritalStatus, int> _maritalStatusRepository;
        private readonly IEmployeeBloodGroupRepository _employeeBloodGroupRepository;
        private readonly IBranchRepository _branchRepository;

        public EmployeeAppService(
            IEmployeeRepository employeeRepository,
            IDesgnationRepository desgnationRepository,
             IDepartmentRepository departmentRepository,
             IRepository<Gender, int> genderRepository,
             IRepository<MaritalStatus.MaritalStatus, int> maritalStatusRepository,
              IEmployeeBloodGroupRepository employeeBloodGroupRepository,
              IBranchRepository branchRepository)
            : base(employeeRepository)
        {
            _employeeRepository = employeeRepository;
            _desgnationRepository = desgnationRepository;
            _departmentRepository = departmentRepository;
            _genderRepository = genderRepository;
            _maritalStatusRepository = maritalStatusRepository;
            _employeeBloodGroupRepository = employeeBloodGroupRepository;
            _branchRepository = branchRepository;
            // The base class checks these policies in its update and delete paths; reads fall
            // under the class-level policy and create carries its own attribute.
            UpdatePolicyName = "HRMS.Employees.Edit";
            DeletePolicyName = "HRMS.Employees.Delete";
        }

       

        // Override GetListAsync method
        public override async Task<PagedResultDto<EmployeeDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            // Get query for Employee
            var employeeQuery =  await Repository.GetQueryableAsync();
            // Each repository yields an unexecuted queryable, so the joins below compose into one
            // query that runs only at the count and list calls.
            var designationQuery = await _desgnationRepository.GetQueryableAsync();
            var departmentQuery = await _departmentRepository.GetQueryableAsync();
            var genderQuery = await _genderRepository.GetQueryableAsync();
            var maritalStatusQuery = await _maritalStatusRepository.GetQueryableAsync();
            var employeeBloodGroupsQuery = await _employeeBloodGroupRepository.GetQueryableAsync();
            var branchesQuery = await _branchRepository.GetQueryableAsync();

            // Apply sorting (Default sort by EmployeeName)
            var sorting = NormalizeSorting(input.Sorting);

            // Join query
            var query = from employee in employeeQuery
                        from designation in designationQuery.Where(d => d.Id == employee.DesignationId).DefaultIfEmpty()
                        from department in departmentQuery.Where(d => d.Id == employee.DepartmentId).DefaultIfEmpty()
                        from gender in genderQuery.Where(g => g.Id == employee.GenderId).DefaultIfEmpty()
                        from maritalStatus in maritalStatusQuery.Where(m => m.Id == employee.MaritalStatusId).DefaultIfEmpty()
                        from employeeBloodGroup in employeeBloodGroupsQuery.Where(bg => bg.Id == employee.BloodGroupId).DefaultIfEmpty()
                        from branch in branchesQuery.Where(br => br.Id == employee.BranchId).DefaultIfEmpty()

                        select new
                        {
                            // The whole entity is projected so it can go through the object
                            // mapper, while the joined names travel alongside it; any sort clause
                            // must therefore be prefixed with "employee." to reach its properties.
                            employee,
                            designationName = designation != null ? designation.Name : string.Empty,
                            departmentName = department != null ? department.Name : string.Empty,
                            genderName = gender != null ? gender.Name : string.Empty,
                            maritalName = maritalStatus != null ? maritalStatus.Name : string.Empty,
                            bloodGroupName = employeeBloodGroup != null ? employeeBloodGroup.Name : string.Empty,
                            branchName = branch != null ? branch.Name : string.Empty,
                        };
            // Fetch total count
            var totalCount = await AsyncExecuter.CountAsync(query);
            // Fetch paginated result
            var employees = await AsyncExecuter.ToListAsync(
                query
                .OrderBy(sorting)
                .Skip(input.SkipCount)
                .Take(input.MaxResultCount)
                
                );

            // Map to DTO
            var employeeDtos = employees.Select(i =>
            {
                // Mapping covers the entity's own fields; the six name properties are filled from
                // the join by hand afterwards, so mapper settings alone do not populate them.
                var dto = ObjectMapper.Map<Employee, EmployeeDto>(i.employee);
                dto.GenderName = i.genderName;
                dto.MaritalStatusName = i.maritalName;
                dto.DepartmentName = i.departmentName;
                dto.DesignationName = i.designationName;
                dto.BloodGroupName = i.bloodGroupName;
                dto.BranchName = i.branchName;             

                return dto;
                    }).ToList();

            // Return paginated result
            return new PagedResultDto<EmployeeDto>(totalCount, employeeDtos);
        }

        /// <summary>
        /// Creating needs this narrower permission on top of the class-level one.
        /// </summary>
        [Authorize("HRMS.Employees.Create")]
        public override async Task<EmployeeDto> CreateAsync(CreateUpdateEmployeeDto input)
        {
            // Validate BranchId and DepartmentId
            if (!input.BranchId.HasValue || !input.DepartmentId.HasValue)
            {
                // Both ids are checked here because the code cannot be built without them, before
                // any database lookup is made.
                throw new UserFriendlyException("Branch and Department are required to generate employee code.");
            }

            // Generate the short code using BranchId and DepartmentId
            input.Code = await GetEmployeeCode(input.BranchId.Value, input.DepartmentId.Value);

            // Create employee with generated code

            return await base.CreateAsync(input);
        }

        /// <summary>
        /// Turns a client sort string into a dynamic LINQ ordering over the projected shape, or
        /// throws on any clause it cannot validate. For example, "Name desc" becomes "employee.Name
        /// desc", and null or empty falls back to sorting by employee name.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return "employee.Name";
            }

            var clauses = new List<string>();
            foreach (var clause in sorting.Split(','))
            {
                // Splitting on spaces with empty entries removed tolerates extra spaces, but an
                // empty clause from a trailing comma such as "Name," yields zero tokens and is
                // rejected below.
                var tokens = clause.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length < 1 || tokens.Length > 2 || !IsSortableProperty(tokens[0]))
                {
                    throw new UserFriendlyException("Invalid sorting field.");
                }

                // Only these four direction words, in any letter case, are accepted; anything else
                // in the second position is refused rather than passed on to the dynamic parser.
                if (tokens.Length == 2 &&
                    !string.Equals(tokens[1], "asc", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(tokens[1], "ascending", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(tokens[1], "desc", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(tokens[1], "descending", StringComparison.OrdinalIgnoreCase))
                {
                    throw new UserFriendlyException("Invalid sorting direction.");
                }

                // Tokens are re-joined with single spaces, so "Name   desc" is emitted as
                // "employee.Name desc".
                clauses.Add("employee." + string.Join(" ", tokens));
            }

            return string.Join(", ", clauses);

        }

        /// <summary>
        /// Walks a dotted path one segment at a time from Employee, moving to each property's type,
        /// so nested paths are accepted only if every segment is a public instance property; name
        /// matching ignores case.
        /// </summary>
        private static bool IsSortableProperty(string path)
        {
            var type = typeof(Employee);
            foreach (var name in path.Split('.'))
            {
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    return false;
                }

                type = property.PropertyType;
            }

            return true;
        }


        /// <summary>
        /// Same joined projection as the list read, but filtered to one id before the joins so at
        /// most one employee row is expanded.
        /// </summary>
        public override async Task<EmployeeDto> GetAsync(int id)
        {
            // Get query for joined tables
            var employeeQuery = await _employeeRepository.GetQueryableAsync();
            var designationQuery = await _desgnationRepository.GetQueryableAsync();
            var departmentQuery = await _departmentRepository.GetQueryableAsync();
            var genderQuery = await _genderRepository.GetQueryableAsync();
            var maritalStatusQuery = await _maritalStatusRepository.GetQueryableAsync();
            var employeeBloodGroupsQuery = await _employeeBloodGroupRepository.GetQueryableAsync();
            var branchesQuery = await _branchRepository.GetQueryableAsync();

            // Perform LEFT OUTER JOIN for related tables
            var query = from employee in employeeQuery
                        where employee.Id == id
                        from designation in designationQuery.Where(d => d.Id == employee.DesignationId).DefaultIfEmpty()
                        from department in departmentQuery.Where(d => d.Id == employee.DepartmentId).DefaultIfEmpty()
                        from gender in genderQuery.Where(g => g.Id == employee.GenderId).DefaultIfEmpty()
                        from maritalStatus in maritalStatusQuery.Where(m => m.Id == employee.MaritalStatusId).DefaultIfEmpty()
                        from employeeBloodGroup in employeeBloodGroupsQuery.Where(bg => bg.Id == employee.BloodGroupId).DefaultIfEmpty()
                        from branch in branchesQuery.Where(br => br.Id == employee.BranchId).DefaultIfEmpty()

                        select new
                        {
                            employee,
                            designationName = designation != null ? designation.Name : string.Empty,
                            departmentName = department != null ? department.Name : string.Empty,
                            genderName = gender != null ? gender.Name : string.Empty,
                            maritalName = maritalStatus != null ? maritalStatus.Name : string.Empty,
                            bloodGroupName = employeeBloodGroup != null ? employeeBloodGroup.Name : string.Empty,
                            branchName = branch != null ? branch.Name : string.Empty,
                        };

            // Fetch the single employee (with joins applied)
            var result = await AsyncExecuter.FirstOrDefaultAsync(query);
            // An id with no employee becomes the framework's not-found exception instead of a null
            // DTO.
            if (result == null)
            {
                throw new EntityNotFoundException(typeof(Employee), id);
            }

            // Map to DTO
            var dto = ObjectMapper.Map<Employee, EmployeeDto>(result.employee);
            // As in the list read, the lookup names are copied by hand because the mapper only
            // sees the entity.
            dto.GenderName = result.genderName;
            dto.MaritalStatusName = result.maritalName;
            dto.DepartmentName = result.departmentName;
            dto.DesignationName = result.designationName;
            dto.BloodGroupName = result.bloodGroupName;
            dto.BranchName = result.branchName;

            return dto;
        }


        /// <summary>
        /// Builds a code of the form branch-department-serial, where the serial continues from the
        /// coded employee with the highest id, not from the same branch or department.
        /// </summary>
        private async  Task<string> GetEmployeeCode(int branchId, int departmentId)
        {
            // Fetch Branch and Department asynchronously
            var branch = await _branchRepository.FindAsync(b => b.Id == branchId);
            // Missing rows and empty codes are both rejected, since either would leave a part of
            // the code blank.
            var department = await _departmentRepository.FindAsync(d => d.Id == departmentId);

            // Validate that Branch and Department are not null
            if (branch == null || department == null)
            {
                throw new UserFriendlyException("Invalid Branch or Department.");
            }

            // Validate that the BranchCode and DepartmentCode are not null or empty
            if (string.IsNullOrEmpty(branch.BranchCode) || string.IsNullOrEmpty(department.Code))
            {
                throw new UserFriendlyException("Branch or Department code cannot be empty.");
            }

            // Extract the last four characters of BranchCode
            string branchShortCode = branch.BranchCode.Length >= 4 ? branch.BranchCode.Substring(branch.BranchCode.Length - 4, 4) : branch.BranchCode;
            string departmentShortCode = department.Code;

            // Fetch the last employee code asynchronously
            var emp = await Repository.GetQueryableAsync();
            // Ordering by id and taking the last row picks the most recently inserted employee
            // that has a code; employees without codes are skipped.
            var lastEmployee = await AsyncExecuter.LastOrDefaultAsync(
                emp.Where(e => e.Code != null)
                   .OrderBy(e => e.Id)
            );

            // With no coded employee yet, numbering starts at 1, giving serial "0001".
            int serialNumber = 1;

            if (lastEmployee != null)
            {
                // Validate the last employee code format
                var codeParts = lastEmployee.Code.Split('-');
                // The previous code must split on hyphens into exactly three parts with a numeric
                // third part; otherwise the create is aborted with that code in the message.
                if (codeParts.Length != 3 || !int.TryParse(codeParts[2], out int lastSerial))
                {
                    throw new UserFriendlyException($"Invalid employee code format: {lastEmployee.Code}");
                }

                // For example, a last code of "0012-IT-0041" yields 42 here, and with department
                // code "HR" the new code is "0012-HR-0042".
                serialNumber = lastSerial + 1;  // Increment the last serial number
            }

            // Format the serial number with leading zeros to make it 4 digits
            var formattedSerialNumber = serialNumber.ToString("D4");

            // The D4 format pads to at least four digits but does not cut longer numbers, so
            // serial 10000 is written as "10000".
            return $"{branchShortCode}-{departmentShortCode}-{formattedSerialNumber}";
        }






    }


}
