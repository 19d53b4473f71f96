/*
 * Serves chart-of-account records through the ABP CRUD base class, and adds account-code
 * generation and a list view that carries each account's parent name. GenerateAccountCodeAsync
 * picks a branch from the type, parent and nature arguments. It then reads the highest existing
 * code among matching accounts and returns the next code, without saving anything;
 * GetNextAccountCode only forwards to it. GetListAsync joins accounts to their parents, sorts
 * through NormalizeSorting, pages, maps, and counts the unpaged query. The repository type is
 * injected twice: the base class's Repository serves reads and code generation, while the private
 * field serves the list.
 */
using global::Microsoft.EntityFrameworkCore;
using global::System;
using global::System.Linq;
using global::System.Linq.Dynamic.Core;
using global::System.Threading.Tasks;
using global::Microsoft.AspNetCore.Authorization;
using global::Volo.Abp.Application.Dtos;
using global::Volo.Abp.Application.Services;
using global::Volo.Abp.Domain.Repositories;
namespace AT.HRMS.Organization.ChartOfAccounts
{
    /// <summary>
    /// Every member needs this class-level policy; create, edit and delete also need the per-action
    /// policies set in the constructor.
    /// </summary>
    [Authorize("HRMS.ChartOfAccount")]
    public class ChartOfAccountAppService : CrudAppService<
           ChartOfAccount, 
           ChartOfAccountDto, 
           int, 
           PagedAndSortedResultRequestDto,
         CreateUpdateChartOfAccountDto>,
        IChartOfAccountService

    {
        /// <summary>
        /// Read only by GetListAsync; every other method goes through the base class's Repository.
        /// </summary>
        private readonly IChartOfAccountRepository _chartOfAccountRepository;
      
        public ChartOfAccountAppService(IChartOfAccountRepository repository , IChartOfAccountRepository chartOfAccountRepository) : base(repository)
        {
            _chartOfAccountRepository = chartOfAccountRepository;
            // These permission names guard create, edit and delete through the base class; reads
            // need only the class policy.
            CreatePolicyName = "HRMS.ChartOfAccount.Create";
            UpdatePolicyName = "HRMS.ChartOfAccount.Edit";
            DeletePolicyName = "HRMS.ChartOfAccount.Delete";
        }

        /// <summary>
        /// Maps the entity straight to the DTO; ParentAccountName is set explicitly only in
        /// GetListAsync.
        /// </summary>
        public override async Task<ChartOfAccountDto> GetAsync(int id)
        {
            var account = await Repository.GetAsync(id);
            return ObjectMapper.Map<ChartOfAccount, ChartOfAccountDto>(account);
        }
 
        public async Task<string> GetNextAccountCode(int accountTypeId, int parentAccountId, int accountNature)
        {
            return await GenerateAccountCodeAsync(accountTypeId, parentAccountId, accountNature);
        }

        /// <summary>
        /// Each branch takes the first row after sorting by code length and then by code text, both
        /// descending. This is the numerically largest code as long as the codes share the same
        /// shape.
        /// </summary>
        public async Task<string> GenerateAccountCodeAsync(int accountTypeId, int parentAccountId, int accountNature)
        {
            var accounts = await Repository.GetQueryableAsync();

            // An all-zero request is the fallback for the default group: type 1, top level,
            // transactional, with codes shaped "1-NN".
            if (accountTypeId == 0 && parentAccountId == 0 && accountNature == 0)
            {
                var parentJakaAccounts = await accounts
                                 .Where(a => a.AccountTypeId == 1 && a.ParentAccountId == 0 && a.AccountNature == AccountNature.Transectional)
                                .OrderByDescending(a => a.AccountCode.Length).ThenByDescending(a => a.AccountCode)
                                .ToListAsync();
                var nextCode = 1;

                // Longer codes sort first, so "1-100" stays above "1-99". The text after the last
                // '-' is parsed, e.g. "1-07" gives 7 and yields "1-08"; a non-numeric suffix
                // restarts at 1.
                if (parentJakaAccounts.Any() && int.TryParse(parentJakaAccounts.First().AccountCode.Split('-').Last(), out var lastCode))
                {
                    nextCode = lastCode + 1;
                }

                // D2 pads to at least two digits, so 8 gives "1-08" and 123 gives "1-123".
                return $"1-{nextCode:D2}";
            }


            // Reached only when at least one argument is nonzero, so a zero or negative type is
            // rejected once a parent or nature is given.
            if (accountTypeId <= 0)
            {
                throw new ArgumentException("Invalid AccountTypeId");
            }

            // Top-level headers use a bare integer code: a highest code of "4" gives "5". A
            // highest code that doesn't parse, such as one containing a dash, restarts the
            // sequence at "1".
            if (parentAccountId == 0 && accountNature == AccountNature.Header)
            {
                var groupTopParentAccounts = await accounts
                    .Where(a => a.AccountTypeId == accountTypeId && a.ParentAccountId == 0 && a.AccountNature == AccountNature.Header)
                    .OrderByDescending(a => a.AccountCode.Length).ThenByDescending(a => a.AccountCode)
                    .ToListAsync();

                var nextCode = 1;

                if (groupTopParentAccounts.Any() && int.TryParse(groupTopParentAccounts.First().AccountCode, out var lastCode))
                {
                    nextCode = lastCode + 1;
                }

                return $"{nextCode}";
            }

            // Works like the header branch, except that only the text after the last '-' of the
            // highest transactional code is parsed.
            if (parentAccountId == 0 && accountNature == AccountNature.Transectional)
            {
                var transactionTopParentAccounts = await accounts
                    .Where(a => a.AccountTypeId == accountTypeId && a.ParentAccountId == 0 && a.AccountNature == AccountNature.Transectional)
                    .OrderByDescending(a => a.AccountCode.Length).ThenByDescending(a => a.AccountCode)
                    .ToListAsync();
                int nextCode = 1;

                if (transactionTopParentAccounts.Any() && int.TryParse(transactionTopParentAccounts.First().AccountCode.Split('-').Last(), out var lastCode))
                {
                    nextCode = lastCode + 1;
                }

                // The top-level transactional prefix is the account type, as "1-" is type 1's.
                return $"{accountTypeId}-{nextCode:D2}";
            }

            // Only parented requests reach this point. The parent is looked up by Id across all
            // account types, and its own code becomes the prefix.
            var parentAccount = await accounts.FirstOrDefaultAsync(a => a.Id == parentAccountId);

            if (parentAccount == null)
            {
                throw new Exception("Parent account not found.");
            }

            if (accountNature == AccountNature.Header)
            {
                // Child headers are filtered by parent only, not by accountTypeId, so the type
                // argument only had to be positive.
                var childAccounts = await accounts
                    .Where(a => a.ParentAccountId == parentAccountId && a.AccountNature == AccountNature.Header)
                    .OrderByDescending(a => a.AccountCode.Length).ThenByDescending(a => a.AccountCode)
                    .ToListAsync();

                var nextCode = 1;

                // The parent's code is cut off the front of the highest child code and the rest
                // parsed, e.g. parent "3" with child "32" gives 2 and returns "33". Longer codes
                // sort first, so "310" stays above "39".
                if (childAccounts.Any() && int.TryParse(childAccounts.First().AccountCode.Substring(parentAccount.AccountCode.Length), out var lastChildCode))
                {
                    nextCode = lastChildCode + 1;
                }

                // Header child codes are appended with no separator, so parent "31" with a next
                // value of 4 gives "314".
                return $"{parentAccount.AccountCode}{nextCode}";
            }

            else if (accountNature == AccountNature.Transectional)
            {
                // A transactional child may hang only under a header parent.
                if (parentAccount.AccountNature != AccountNature.Header)
                {
                    throw new Exception("Transactional accounts must have a Group parent.");
                }

                var transactionalChildAccounts = await accounts
                    .Where(a => a.ParentAccountId == parentAccountId && a.AccountNature == AccountNature.Transectional)
                    .OrderByDescending(a => a.AccountCode.Length).ThenByDescending(a => a.AccountCode)
                    .ToListAsync();

                var nextCode = 1;

                if (transactionalChildAccounts.Any() && int.TryParse(transactionalChildAccounts.First().AccountCode.Split('-').Last(), out var lastCodeSuffix))
                {
                    nextCode = lastCodeSuffix + 1;
                }

                // Parent "31" with a highest child of "31-09" gives "31-10".
                return $"{parentAccount.AccountCode}-{nextCode:D2}";
            }

            else
            {
                // Reached only once a parent was found. An unknown nature with no parent fails
                // earlier, at the parent lookup, unless an account with Id 0 exists.
                throw new Exception("Invalid account nature specified.");
            }
        }

        public override async Task<PagedResultDto<ChartOfAccountDto>> GetListAsync(PagedAndSortedResultRequestDto input)
        {
            var accountsQuery = await _chartOfAccountRepository.GetQueryableAsync();

            // A left join keeps top-level accounts whose ParentAccountId matches no row, and
            // labels them "Parent Account".
            var query = from account in accountsQuery
                        join parent in accountsQuery on account.ParentAccountId equals parent.Id into parentGroup
                        from parent in parentGroup.DefaultIfEmpty()
                        select new
                        {
                            Account = account,
                            ParentAccountName = parent != null ? parent.AccountName : "Parent Account"
                        };

            // The projection wraps the entity, so sort keys need the "Account." prefix:
            // "AccountCode desc" becomes "Account.AccountCode desc" for the dynamic LINQ OrderBy.
            var sorting = NormalizeSorting(input.Sorting);

            // Apply Skip and Take for pagination before execution
            var pagedQuery = query
                .OrderBy(sorting) 
                .Skip(input.SkipCount)  
                .Take(input.MaxResultCount);  

            var items = await AsyncExecuter.ToListAsync(pagedQuery);

            var chartOfAccountDtos = items.Select(i =>
            {
                var dto = ObjectMapper.Map<ChartOfAccount, ChartOfAccountDto>(i.Account);
                // The joined parent name overwrites whatever the mapper put in this property.
                dto.ParentAccountName = i.ParentAccountName;
                return dto;
            }).ToList();

            // Counts the joined query without paging, giving the total across all pages; this
            // costs a second database query.
            var totalCount = await AsyncExecuter.CountAsync(query);

            return new PagedResultDto<ChartOfAccountDto>(
                totalCount,
                chartOfAccountDtos
            );
        }

        private static string NormalizeSorting(string sorting)
        {
            // A null, empty or whitespace sort falls back to the account name.
            if (sorting.IsNullOrWhiteSpace())
            {
                return "Account.AccountName";
            }
            return "Account." + sorting;
        }
    }

    
}
