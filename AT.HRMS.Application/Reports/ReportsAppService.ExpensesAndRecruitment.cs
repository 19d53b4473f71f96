/*
 * Renders three RDLC reports (one expense transaction, job positions of a department, candidates
 * filtered by city and position) and returns each as a downloadable stream. The expense and
 * candidate methods load repository data, join it into flat anonymous rows, and put those rows
 * plus the full company list into a dictionary keyed by data-source name. That dictionary and the
 * .rdlc path under wwwroot/RdlcReports go to CreateReportFileService.CreateReportFileFunction.
 * Type picks the output, and the MIME lookup follows it. Errors are rethrown as
 * UserFriendlyException carrying only the message.
 */
using AT.HRMS.CreateReportFile;
using AT.HRMS.CurrencyTypes;
using AT.HRMS.Organization.Departments;
using AT.HRMS.Employee.Employees;
using AT.HRMS.Expenses.ExpenseCategories;
using AT.HRMS.Expenses.ExpenseTransactions;
using AT.HRMS.Expenses.PaymentMethods;
using AT.HRMS.Organization.Companies;
using AT.HRMS.Recruitment.Candidates;
using AT.HRMS.Recruitment.JobPositions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.MultiTenancy;
using AspNetCore.Reporting;
using AT.HRMS.Cities;
using AT.HRMS.Genders;

namespace AT.HRMS.Reports
{
    public partial class ReportsAppService : ApplicationService, IReportsService
    {
        /// <summary>
        /// Produces one row per category line of the transaction, so a transaction with three
        /// categories gives three rows. An unknown Id gives an empty dataset rather than an error.
        /// </summary>
        public async Task<IRemoteStreamContent> GetExpenseTransactionReportAsync(int Id, RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The path is resolved from the process working directory, not the assembly
                // location, so rendering fails if the service starts elsewhere.
                var baseDirectory = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(baseDirectory, "RdlcReports", "RptExpenseTransaction.rdlc");

                // Every table is read in full and filtered in memory afterwards, so cost grows
                // with table size rather than with the single transaction asked for.
                var expenseTransactions = await _expenseTransactionRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var paymentMethods = await _paymentMethodRepository.GetListAsync();
                var currencies = await _currencyTypeRepository.GetListAsync();
                var employees = await _employeeRepository.GetListAsync();
                var categories = await _expenseCategoryRepository.GetListAsync();

                // Categories are left-joined: a transaction with none still yields one row with
                // null name and note and Amount 0. Payment method and employee are inner joins, so
                // a missing one drops the transaction entirely. Each join wraps the previous
                // result in a, which is why the transaction sits four a's deep.
                var expenseTransactionData = expenseTransactions
                    .GroupJoin(categories, a => a.Id, c => c.ExpenseTransactionId, (expenseTransaction, c) => new { expenseTransaction, c })
                    .SelectMany(a => a.c.DefaultIfEmpty(), (a, category) => new { a, category })
                    .Join(paymentMethods, a => a.a.expenseTransaction.PaymentMethodId, paymentMethod => paymentMethod.Id, (a, paymentMethod) => new { a, paymentMethod })

                    .Join(employees, a => a.a.a.expenseTransaction.EmployeeId, employee => employee.Id, (a, employee) => new { a, employee })
                    .Where(a => a.a.a.a.expenseTransaction.Id == Id)

                    .Select(a => new
                    {
                        TransactionId = a.a.a.a.expenseTransaction.Id,
                        TransactionDate = a.a.a.a.expenseTransaction.TransactionDate,
                        PaymentMethodName = a.a.paymentMethod.Name,
                        EmployeeName = a.employee.Name,
                        CategoryName = a.a.a.category?.Name,
                        Amount = a.a.a.category?.Amount ?? 0,
                        Note = a.a.a.category?.Note,
                        InvoiceNumber = a.a.a.a.expenseTransaction.InvoiceNumber,
                        CategoryNote = a.a.a.category?.Note
                    });

                // The query is still deferred here; it runs when the report builder enumerates it.
                var parameters = new Dictionary<string, object>
        {
            { "expenseTransactions",expenseTransactionData },
            { "Companies",companies }
        };
                // Excel maps to the ".xls" MIME entry and every other Type to ".pdf"; the file
                // name has no extension.
                return new RemoteStreamContent(
                     CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type), "expenseTransactions", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"), null
                    );
            }
            catch (Exception ex)
            {
                // Wrapping lets the message reach the client as a user-facing error; this also
                // covers a missing report file or a rendering failure.
                throw new UserFriendlyException(ex.Message);
            }
        }

        public async Task<IRemoteStreamContent> GetJobPositionReportAsync(int DepartmentId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                // The await must stay inside the try, otherwise a fault in the returned task would
                // bypass the catch and not be wrapped.
                return await GetJobPositionReport(DepartmentId, Type);
            }
            catch (Exception ex)
            {
                throw new UserFriendlyException(ex.Message);
            }
        }

        /// <summary>
        /// Renders the candidates of the city and position asked (0 for all) with their city,
        /// position and gender names, plus the company list for the letterhead.
        /// </summary>
        public async Task<IRemoteStreamContent> GetCandidateReportAsync(int CityId, int PositionId, RenderType Type = RenderType.Pdf)
        {
            try
            {
                var baseDirectory = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
                var reportPath = Path.Combine(baseDirectory, "RdlcReports", "RptCandidate.rdlc");
                // Candidates come back as a list, so the joins below run in memory and each
                // queryable is enumerated in full when the rows are read.
                var candidates = await _candidateRepository.GetListAsync();
                var companies = await _companyRepository.GetListAsync();
                var cities = await _cityRepository.GetQueryableAsync();
                var jobpositions = await _jobPositionRepository.GetQueryableAsync();
                var genders = await _genderRepository.GetQueryableAsync();
                // A CityId or PositionId of 0 or below disables that filter. For example, CityId 0
                // with PositionId 5 keeps every candidate for position 5 in any city. The inner
                // joins then drop candidates whose city, position or gender row is missing. Name
                // carries FirstName only.
                var candidatesdata = candidates
                               .Where(candidate => (CityId > 0 ? candidate.CityId == CityId : true) && (PositionId > 0 ? candidate.JobPositionId == PositionId : true))
                               .Join(cities, candidate => candidate.CityId, city => city.Id, (candidate, city) => new { candidate, city })
                               .Join(jobpositions, a => a.candidate.JobPositionId, jobposition => jobposition.Id, (a, jobposition) => new { a, jobposition })
                               .Join(genders, a => a.a.candidate.GenderId, gender => gender.Id, (a, gender) => new { a, gender })

                               .Select(a => new
                               {
                                   Id = a.a.a.candidate.Id,
                                   Name = a.a.a.candidate.FirstName,
                                   Nationality = a.a.a.candidate.Nationality,
                                   Email = a.a.a.candidate.Email,
                                   Phone = a.a.a.candidate.Phone,
                                   CNIC = a.a.a.candidate.CNIC,
                                   Applieddata = a.a.a.candidate.AppliedDate,
                                   CityName = a.a.a.city.Name,
                                   PositionName = a.a.jobposition.JobTitle,
                                   GenderName = a.gender.Name

                               });

                // The keys name the data sources the report is rendered with.
                var parameters = new Dictionary<string, object>
        {
            { "Candidates",candidatesdata },
            { "Companies",companies }
        };
                // The download is named "Candidates", and the MIME type is chosen from Type as in
                // the expense report.
                return new RemoteStreamContent(
                     CreateReportFileService.CreateReportFileFunction(reportPath, parameters, Type), "Candidates", CreateReportFileService.GetMimeTypes().GetOrDefault(Type == RenderType.Excel ? ".xls" : ".pdf"), null
                    );
            }
            catch (Exception ex)
            {
                // This also catches failures raised while the deferred candidate query runs inside
                // report rendering.
                throw new UserFriendlyException(ex.Message);
            }
        }
    }
}
