using AT.HRMS.Employee.Employees;
using AutoMapper.Internal.Mappers;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Loan.LoanGuarantors;

/// <summary>
/// This policy gates every action, reads included; create, update and delete also need their own
/// policies below.
/// </summary>
[Authorize("HRMS.LoanApplications")]
public class LoanGuarantorAppService :
    CrudAppService<
        LoanGuarantor, //The loan guarantor entity
        LoanGuarantorDto, //Used to show loan guarantors
        int, //Primary key of the loan guarantor entity
        PagedAndSortedResultRequestDto, //Used for paging/sorting
        CreateUpdateLoanGuarantorDto>
    //Used to create/update a loan guarantor
{
    private readonly ILoanGuarantorRepository _loanGuarantorRepository;
    private readonly IEmployeeRepository _employeeRepository;
    public LoanGuarantorAppService(
     ILoanGuarantorRepository loanGuarantorRepository,
     IEmployeeRepository employeeRepository)
     : base(loanGuarantorRepository)
    {
        _employeeRepository = employeeRepository;
        _loanGuarantorRepository = loanGuarantorRepository;
        CreatePolicyName = "HRMS.LoanApplications.Create";
        UpdatePolicyName = "HRMS.LoanApplications.Edit";
        DeletePolicyName = "HRMS.LoanApplications.Delete";
    }

    public override async Task<LoanGuarantorDto> GetAsync(int id)
    {
        // The inner join makes a guarantor whose GuarantorEmployeeId matches no employee behave as
        // not found, the same as an unknown id.
        var queryable =
                 from loanGuarantor in await Repository.GetQueryableAsync()
                 join employee in await _employeeRepository.GetQueryableAsync()
                   on loanGuarantor.GuarantorEmployeeId equals employee.Id
                 where loanGuarantor.Id == id
                 select new
                 {
                     loanGuarantor,
                     GuarantorEmployeeName = employee.Name
                 };
        //executing the query and getting the guarantor with the employee name
        var queryResult = await AsyncExecuter.FirstOrDefaultAsync(queryable);
        // Throwing EntityNotFoundException rather than returning null lets ABP answer with its
        // standard not-found response.
        if (queryResult == null)
        {
            throw new EntityNotFoundException(typeof(LoanGuarantor), id);
        }

        //Convert the result to LoanGuarantorDto
        var loanGuarantorDto = ObjectMapper.Map<LoanGuarantor, LoanGuarantorDto>(queryResult.loanGuarantor);
            // The mapper only fills the entity's fields, so the employee name from the join is
            // copied in by hand.
            loanGuarantorDto.GuarantorEmployeeName = queryResult.GuarantorEmployeeName;
            return loanGuarantorDto;

    }

    /// <summary>
    /// Each row pairs a guarantor with its guarantor employee's name; guarantors without a matching
    /// employee are left out by the inner join.
    /// </summary>
    public override async Task<PagedResultDto<LoanGuarantorDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var query =
            from loanGuarantor in await Repository.GetQueryableAsync()
            join employee in await _employeeRepository.GetQueryableAsync()
                on loanGuarantor.GuarantorEmployeeId equals employee.Id
            select new
            {
                loanGuarantor,
                GuarantorEmployeeName = employee.Name,
            };

        var pagedQuery = query
    .OrderBy(NormalizeSorting(input.Sorting))
    .Skip(input.SkipCount)
    .Take(input.MaxResultCount);

        // Execute the query and convert the result to a list
        var queryResult = await AsyncExecuter.ToListAsync(pagedQuery);

        // Map the result to the DTO list
        var loanGuarantorDtos = queryResult.Select(x =>
        {
            var loanGuarantorDto = ObjectMapper.Map<LoanGuarantor, LoanGuarantorDto>(x.loanGuarantor);
            loanGuarantorDto.GuarantorEmployeeName = x.GuarantorEmployeeName;
            return loanGuarantorDto;
        }).ToList();

        // Count the total number of records in the repository
        var totalCount = await Repository.CountAsync();

        // Return the paged result
        return new PagedResultDto<LoanGuarantorDto>(
            totalCount,
            loanGuarantorDtos
        );
    }


    /// <summary>
    /// Sort names address the anonymous row, so each gets the "loanGuarantor." prefix, e.g. "Id"
    /// becomes "loanGuarantor.Id"; a null or empty value falls back to Id (a guarantor has no Name).
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        if (sorting.IsNullOrEmpty())
        {
            return "loanGuarantor.Id";
        }

        return $"loanGuarantor.{sorting}";
    }

}
