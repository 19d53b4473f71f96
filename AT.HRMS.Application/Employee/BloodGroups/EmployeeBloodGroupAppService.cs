/*
 * Serves create, read, update and delete for employee blood group records through the base CRUD
 * service of the ABP framework, which loads and saves them through the blood group repository.
 * Every call needs the default blood group permission, and writes also need the permission set in
 * the constructor.
 */
using AT.HRMS.Employee.CurrentInfo;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;


namespace AT.HRMS.Employee.BloodGroups
{
    [Authorize(HRMSPermissions.EmployeeBloodGroups.Default)]
    public class EmployeeBloodGroupAppService:
        CrudAppService<
            EmployeeBloodGroup,
            EmployeeBloodGroupDto,
            int,
            PagedAndSortedResultRequestDto,
            CreateUpdateEmployeeBloodGroupDto>,
        IEmployeeBloodGroupService
    {
        public EmployeeBloodGroupAppService(IEmployeeBloodGroupRepository employeeBloodGroupRepository) : base(employeeBloodGroupRepository)
        {
           
            // The base CRUD methods check these policy names before creating, updating or deleting
            // a record, so each write needs its own permission on top of the class-level default.
            CreatePolicyName = HRMSPermissions.EmployeeBloodGroups.Create;
            UpdatePolicyName = HRMSPermissions.EmployeeBloodGroups.Edit;
            DeletePolicyName = HRMSPermissions.EmployeeBloodGroups.Delete;
        }
    }
}
