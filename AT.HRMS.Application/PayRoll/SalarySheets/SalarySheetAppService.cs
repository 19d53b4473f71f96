/*
 * Gives salary sheets create, read, update, delete and paged listing through ABP's generic CRUD
 * service, with int keys and mapping to SalarySheetDto. Every call needs the class-wide policy,
 * and writes also need their own policy.
 */
namespace AT.HRMS.PayRoll.SalarySheets;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using System.Threading.Tasks;

[Authorize("HRMS.SalarySheets")]
public class SalarySheetAppService : CrudAppService<
    SalarySheet,
    SalarySheetDto,
    int,
    Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto,
    CreateUpdateSalarySheetDto>, ISalarySheetService
{
    private readonly ISalarySheetRepository _salarySheetRepository;

        public SalarySheetAppService(ISalarySheetRepository salarySheetRepository) : base(salarySheetRepository)
        {
            _salarySheetRepository = salarySheetRepository;
            // Create, update and delete check these policies on top of the class-level one. Reads
            // get no extra policy here.
            CreatePolicyName = "HRMS.SalarySheets.Create";
            UpdatePolicyName = "HRMS.SalarySheets.Edit";
            DeletePolicyName = "HRMS.SalarySheets.Delete";
        }

        public override System.Threading.Tasks.Task<SalarySheetDto> GetAsync(int id)
        {
            // Passes the call straight to the base, which loads the entity by id and maps it.
            return base.GetAsync(id);
        }

        public override System.Threading.Tasks.Task<Volo.Abp.Application.Dtos.PagedResultDto<SalarySheetDto>> GetListAsync(Volo.Abp.Application.Dtos.PagedAndSortedResultRequestDto input)
        {
            // The base applies the input's sorting, skip count and max result count.
            return base.GetListAsync(input);
        }
}
