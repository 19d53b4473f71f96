namespace AT.HRMS.AttendanceMachine
{
    /// <summary>
    /// Input for registering or updating an attendance device.
    /// </summary>
    public class CreateUpdateMachineDto
    {
        public string MachineName { get; set; } = string.Empty;
        public int MachineNo { get; set; }
        public string IpAddress { get; set; } = string.Empty;
        public int Port { get; set; }
    }
}
