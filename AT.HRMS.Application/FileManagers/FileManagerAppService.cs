/*
 * Stores uploaded files under the content root's wwwroot folder, then serves or deletes them by
 * the relative path that the upload returns. Every path goes through GetFullPath, which rejects
 * anything that resolves outside that folder or to the folder itself.
 */
using AT.HRMS.Permissions;
using System;
using System.IO;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Content;
using Volo.Abp.Domain.Repositories;
using Microsoft.Extensions.Hosting;
using System.Collections.Generic;

namespace AT.HRMS.FileManagers;

[Authorize]
public class FileManagerAppService : HRMSAppService, IFileManagerService
{
    private readonly string DefaultFileManagerURL;
    private readonly IHostEnvironment _hostEnvironment;
    public FileManagerAppService(IHostEnvironment hostEnvironment)
    {
        _hostEnvironment = hostEnvironment;
        DefaultFileManagerURL = _hostEnvironment.ContentRootPath + @"/wwwroot/";
    }
    public string UploadFile(IRemoteStreamContent file)
    {

        Stream stream= file.GetStream();
        Guid newFileName = Guid.NewGuid();
        // The GUID prefix keeps same-named uploads apart, and GetFileName drops any directory part
        // of the client's name.
        string filePath = $@"FileManager/{newFileName}_{Path.GetFileName(file.FileName)}";
        using (var theFileStream = new FileStream(GetFullPath(filePath), FileMode.Create))
        {
            stream.CopyTo(theFileStream);
            return filePath;
        }
    }
    public IRemoteStreamContent DownloadFile(string fileName)
    {
        // The opened stream is not disposed here; it is handed on inside the returned content.
        return new RemoteStreamContent(new FileStream(GetFullPath(fileName), FileMode.Open, FileAccess.Read), fileName);

    }

    public void DeleteFile(string fileName)
    {
        string FullPath = GetFullPath(fileName);
        // A missing file is ignored, but a name that resolves outside the folder still throws.
        if (File.Exists(FullPath))
        {
            File.Delete(FullPath);
        }
    }

    private string GetFullPath(string fileName)
    {
        string basePath = Path.GetFullPath(DefaultFileManagerURL);
        string fullPath = Path.GetFullPath(DefaultFileManagerURL + fileName);
        // For example, "../x" resolves above wwwroot and fails the prefix test, and an empty name
        // resolves to the folder itself and fails the length test.
        if (!fullPath.StartsWith(basePath, StringComparison.Ordinal) || fullPath.Length == basePath.Length)
        {
            throw new ArgumentException("The file name does not refer to a file in the file manager folder.", nameof(fileName));
        }
        return fullPath;
    }
}
