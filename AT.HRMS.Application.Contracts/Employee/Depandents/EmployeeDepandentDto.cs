using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.Depandents
{
    /// <summary>
    /// A dependent of an employee as returned to callers, with the relation's name.
    /// </summary>
    public class EmployeeDepandentDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = string.Empty;
        public int DependentRelationId { get; set; }
        public string DependentRelationIdName { get; set; } = string.Empty;
    }
}
