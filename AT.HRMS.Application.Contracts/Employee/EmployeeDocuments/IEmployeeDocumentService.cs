using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.EmployeeDocuments
{
    /// <summary>
    /// Create, read, update and delete of employees' documents.
    /// </summary>
    public interface IEmployeeDocumentService : IApplicationService
    {
    }
}
