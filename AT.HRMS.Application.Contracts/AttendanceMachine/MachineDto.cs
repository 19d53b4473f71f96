using Volo.Abp.Application.Dtos;

namespace AT.HRMS.AttendanceMachine
{
    /// <summary>
    /// An attendance device and the address it is reached at.
    /// </summary>
    public class MachineDto : EntityDto<int>
    {
        public string MachineName { get; set; } = string.Empty;
        public int MachineNo { get; set; }
        public string IpAddress { get; set; } = string.Empty;
        public int Port { get; set; }
    }
}
