using Volo.Abp.Application.Services;

namespace AT.HRMS.Employee.Benifits
{
    /// <summary>
    /// Create, read, update and delete of employee benefits.
    /// </summary>
    public interface IEmployeeBenifitService : IApplicationService
    {
    }
}
