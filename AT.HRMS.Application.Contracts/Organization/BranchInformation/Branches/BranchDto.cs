using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Organization.BranchInformation.Branches
{
    /// <summary>
    /// Branch as returned to clients.
    /// </summary>
    public class BranchDto : EntityDto<int>
    {
        public string? BranchCode { get; set; }
        public string? Name { get; set; }
    }
}
