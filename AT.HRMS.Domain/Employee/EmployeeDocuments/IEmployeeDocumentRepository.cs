/*
 * Declares the employee document repository; it adds no custom queries.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Employee.EmployeeDocuments
{
    public interface IEmployeeDocumentRepository : IRepository<EmployeeDocument, int>
    {
    }
}
