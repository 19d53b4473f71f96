using Volo.Abp.Application.Services;

namespace AT.HRMS.FileManagers
{
    /// <summary>
    /// Upload, download and delete of files kept under wwwroot/FileManager.
    /// </summary>
    public interface IFileManagerService : IApplicationService
    {
    }
}
