/*
 * Manages attendance machines through ABP's CRUD service, adding two checks on creation. The
 * device at the given IP address and port must answer a network connect within two seconds. No
 * stored machine may already use that same address and port. A single zkemkeeper.CZKEM object,
 * created with the service, makes every connection attempt.
 */
using AT.HRMS.Attendances;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.AttendanceMachine
{
    [Authorize("HRMS.Machines")]
    public class MachineAppService : CrudAppService<Machine, MachineDto, int, PagedAndSortedResultRequestDto, CreateUpdateMachineDto>
    {
        private readonly IMachineRepository _machineRepository;
        private readonly zkemkeeper.CZKEM _zkemkeeper;
        private readonly IRepository<Attendance, int> _attendanceRepository;
        public MachineAppService(IMachineRepository machineRepository, IRepository<Attendance, int> attendanceRepository) : base(machineRepository)
        {
            CreatePolicyName = "HRMS.Machines.Create";
            UpdatePolicyName = "HRMS.Machines.Edit";
            DeletePolicyName = "HRMS.Machines.Delete";

            _machineRepository = machineRepository;
            _attendanceRepository = attendanceRepository;
            _zkemkeeper = new zkemkeeper.CZKEM();
        }

        [Authorize("HRMS.Machines.Create")]
        public override async Task<MachineDto> CreateAsync(CreateUpdateMachineDto input)
        {

            // Reachability is checked first, so an unreachable device is rejected before the
            // database is queried for duplicates.
            bool isConnected = await IsMachineConnected(input.IpAddress, input.Port);
            if (!isConnected)
            {
                throw new UserFriendlyException("The provided machine is not connected or not reachable.");

            }
            bool ipPortExists = await CheckIpPortExists(input.IpAddress, input.Port);
            if (ipPortExists)
            {
                throw new System.Exception("A machine with the same IP address and port already exists.");
            }
            //Call the base class's CreateAsync method
            return await base.CreateAsync(input);
        }
        public async Task<bool> IsMachineConnected(string ipAddress, int port)
        {
            // Runs the blocking connect on a thread-pool thread so it can be raced against a
            // timer. Any exception from the device library counts as not connected.
            Task<bool> connectTask = Task.Run(() =>
            {
                try
                {
                    return _zkemkeeper.Connect_Net(ipAddress, port);
                }
                catch
                {
                    return false;
                }
            });
            //Create a task that completes after 2 seconds
            Task timeoutTask = Task.Delay(TimeSpan.FromSeconds(2));

            // If the connect finishes first, its own result is returned, which may still be false.
            // A connect answering true after one second yields true, while one still pending at
            // two seconds yields false.
            if (await Task.WhenAny(connectTask, timeoutTask) == connectTask)
            {
                return await connectTask; //Connection succeeded within timeout
            }
            return false; // Connection timed out
        }

        public async Task<bool> CheckIpPortExists(string ipAddress, int port)
        {
            // Matches only when both the IP address and the port are equal, so the same IP on a
            // different port is not a duplicate.
            return await _machineRepository.AnyAsync(m => m.IpAddress == ipAddress && m.Port == port);
        }
    }
}
