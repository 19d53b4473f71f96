using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS.AttendanceMachine
{
    /// <summary>
    /// Biometric attendance device reached at an IP address and port.
    /// </summary>
    public class Machine : FullAuditedAggregateRoot<int>, IMultiTenant
    {
        [StringLength(50)]
        public string MachineName { get; set; } = string.Empty;
        public int MachineNo { get; set; }
        [StringLength(50)]
        public string IpAddress { get; set; } = string.Empty;
        public int Port { get; set; }
        public Guid? TenantId { get; set; }
    }
}
