/*
 * Serves create, read, update and delete for companies on top of ABP's CrudAppService, with reads
 * changed so that each returned DTO also carries the name of the company's type. The read methods
 * inner-join companies to company types on CompanyTypeId, map the company part with ObjectMapper,
 * and then copy TypeName onto the DTO by hand. Create, update and delete come from the base class
 * and are guarded by the policy names set in the constructor. Every method also needs the
 * class-level HRMS.Companies policy.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using AT.HRMS.Organization.CompanyTypes;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using AT.HRMS.Permissions;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Services;
using Volo.Abp;
using Volo.Abp.Domain.Entities;

namespace AT.HRMS.Organization.Companies
{
    [Authorize("HRMS.Companies")]

    public class CompanyAppService : CrudAppService<Company, CompanyDto, int, PagedAndSortedResultRequestDto, CreateUpdateCompanyDto>,
    ICompanyService
    {
        private readonly ICompanyRepository _companyRepository;
        private readonly IRepository<CompanyType, int> _companyTypeRepository;


        /// <summary>
        /// The same repository goes to the base class, so Repository and _companyRepository refer
        /// to one instance.
        /// </summary>
        public CompanyAppService(ICompanyRepository companyRepository, IRepository<CompanyType, int> companyTypeRepository) : base(companyRepository)
        {
            _companyRepository = companyRepository;
            _companyTypeRepository = companyTypeRepository;

            CreatePolicyName = "HRMS.Companies.Create"; // Policy for creation permission
            UpdatePolicyName = "HRMS.Companies.Edit";   // Policy for update permission
            DeletePolicyName = "HRMS.Companies.Delete"; // Policy for delete permission
        }

        public override async Task<CompanyDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();
            // Because this is an inner join, a company whose CompanyTypeId matches no company type
            // row gives no result, and the method then throws not-found.
            var query = from company in queryable
                        join companyType in await _companyTypeRepository.GetQueryableAsync() on company.CompanyTypeId equals companyType.Id
                        where company.Id == id
                        select new { company, companyType.TypeName };

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            if (queryResult == null)
            {
                throw new EntityNotFoundException(typeof(Company), id);
            }
            var returnDto = ObjectMapper.Map<Company, CompanyDto>(queryResult.company);
            returnDto.CompanyTypeName = queryResult.TypeName;
            return returnDto;
        }

        /// <summary>
        /// Returns the company-with-type record from the repository's queryable, or a blank DTO
        /// instead of an exception when there is none.
        /// </summary>
        public async Task<CompanyDto> GetCurrentByTenantAsync()
        {
            var queryable = await Repository.GetQueryableAsync();
            // There is no id filter and no ordering, so the result is whichever joined row the
            // database returns first.
            var query = from company in queryable
                        join companyType in await _companyTypeRepository.GetQueryableAsync() on company.CompanyTypeId equals companyType.Id
                        select new { company, companyType.TypeName };

            var queryResult = await AsyncExecuter.FirstOrDefaultAsync(query);
            if (queryResult == null)
            {
                return new CompanyDto();
            }
            var returnDto = ObjectMapper.Map<Company, CompanyDto>(queryResult.company);
            returnDto.CompanyTypeName = queryResult.TypeName;
            return returnDto;
        }

        public override async Task<PagedResultDto<CompanyDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            
            var queryable = await Repository.GetQueryableAsync();
            
            var searchResult = (queryable.Join(
                        await _companyTypeRepository.GetQueryableAsync(),
                        company => company.CompanyTypeId,
                        companyType => companyType.Id,
                        (company, companyType) => new { company, companyType.TypeName })
                    );

            // This is the Dynamic LINQ string overload of OrderBy. It resolves member paths
            // against the anonymous row, which is why the sort passes through NormalizeSorting
            // first.
            searchResult = searchResult.OrderBy(NormalizeSorting(input.Sorting));

            // Sorting is applied before Skip and Take, so the page is taken from the ordered
            // sequence and stays consistent from one page to the next.
            var queryResult =
                await AsyncExecuter.ToListAsync(
                   searchResult
                       .Skip(input.SkipCount)
                       .Take(input.MaxResultCount)
                       
                );

            var returnDtoList = queryResult
               .Select(x =>
               {
                   var dto = ObjectMapper.Map<Company, CompanyDto>(x.company);
                   dto.CompanyTypeName = x.TypeName;
                   return dto;
               })
               .ToList();

            // The total is counted over the company repository alone, not over the joined query
            // that produced the page.
            return new PagedResultDto<CompanyDto>(
                await Repository.GetCountAsync(),
                returnDtoList
            );
        }

        /// <summary>
        /// Adds the "company." prefix, the joined row's member. A null or empty sort gives
        /// "company.Name", and "Name desc" gives "company.Name desc".
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"company.{nameof(Company.Name)}";
            }
            return $"company.{sorting}";

        }
    }
}
