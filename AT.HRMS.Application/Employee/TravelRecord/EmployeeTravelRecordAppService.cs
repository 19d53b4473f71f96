/*
 * Serves employee travel records through a CRUD application service and overrides the single-item
 * and list reads so the returned DTOs also carry the name of the record's travel way. Both reads
 * join the record query with the travel-way query on TravelWayId. They map the record part with
 * the object mapper and then copy the joined name onto the DTO. Create, update and delete are left
 * to the base class and guarded by the permission names set in the constructor.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Employee.Travel.TravelBy;
using AT.HRMS.Employee.Travel.TravelRecord;
using Microsoft.AspNetCore.Authorization;
using System;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;

namespace AT.HRMS.Employee.TravelRecord
{
    /// <summary>
    /// This policy guards the whole service; the base class additionally checks the create, edit
    /// and delete policies assigned below.
    /// </summary>
    [Authorize("HRMS.EmployeeTravelRecords")]
    public class EmployeeTravelRecordAppService : CrudAppService<EmployeeTravelRecord, EmployeeTravelRecordDto, int, EmployeeIdPagedAndSortedResultRequestDto, CreateUpdateEmployeeTravelRecordDto>,IEmployeeTravelRecordService
    {

        private readonly IEmployeeTravelRecordRepository _employeeTravelRecordRepository;
        private readonly IRepository<EmployeeTravelWay, int> _employeeTravelWayRepository;


        public EmployeeTravelRecordAppService(
            IEmployeeTravelRecordRepository employeeTravelRecordRepository,
            IRepository<EmployeeTravelWay, int> employeeTravelWayRepository)
            : base(employeeTravelRecordRepository)
        {
            _employeeTravelRecordRepository = employeeTravelRecordRepository;
            _employeeTravelWayRepository=employeeTravelWayRepository;

            // The base CrudAppService checks these policy names before running its create, update
            // and delete methods.
            CreatePolicyName = "HRMS.EmployeeTravelRecords.Create";
            UpdatePolicyName = "HRMS.EmployeeTravelRecords.Edit";
            DeletePolicyName = "HRMS.EmployeeTravelRecords.Delete";
        }


        public async override Task<EmployeeTravelRecordDto> GetAsync(int id)
        {
            var queryable = await Repository.GetQueryableAsync();
            var queryableTravelWay = await _employeeTravelWayRepository.GetQueryableAsync();
            // This is an inner join, so a record whose TravelWayId matches no travel way yields no
            // row and is reported as not found.
            var query = from eTravelRecord in queryable
                        join travelWay in queryableTravelWay on eTravelRecord.TravelWayId equals travelWay.Id
                        where eTravelRecord.Id == id
                        select new
                        {
                            eTravelRecord,
                            Name=travelWay.Name
                        };
            var row=await AsyncExecuter.FirstOrDefaultAsync(query);
            if (row == null)
            {
                throw new EntityNotFoundException(typeof(EmployeeTravelRecord), id);
            }
            var dto = ObjectMapper.Map<EmployeeTravelRecord, EmployeeTravelRecordDto>(row.eTravelRecord);
            dto.TravelWayName = row.Name;
            return dto;

        }

        public override async Task<PagedResultDto<EmployeeTravelRecordDto>> GetListAsync(EmployeeIdPagedAndSortedResultRequestDto input)
        {
            var queryable=await Repository.GetQueryableAsync();
            var queryableTravelWay=await _employeeTravelWayRepository.GetQueryableAsync();
            var query = from eTravelRecord in queryable
                        join travelWay in queryableTravelWay on eTravelRecord.TravelWayId equals travelWay.Id
                        select new
                        {
                            eTravelRecord,
                            Name= travelWay.Name
                        };
            // An EmployeeId of zero or less applies no filter, so records of all employees are
            // listed.
            if (input.EmployeeId>0)
            {
                query = query.Where(e => e.eTravelRecord.EmployeeId == input.EmployeeId);
            }

            // Sorting is applied before Skip and Take so that pages are taken in a fixed order.
            var records = await AsyncExecuter.ToListAsync(query.OrderBy(NormalizeSorting(input.Sorting)).Skip(input.SkipCount).Take(input.MaxResultCount));
            var recordDtos = records.Select(x =>
            {
                var eTravel= ObjectMapper.Map<EmployeeTravelRecord, EmployeeTravelRecordDto>(x.eTravelRecord);

                eTravel.TravelWayName = x.Name;
                return eTravel;
            }).ToList();

            // The count runs on the filtered but unpaged query, so it gives the total number of
            // matching rows rather than the page size.
            var totalCount = await AsyncExecuter.CountAsync(query);

            return new PagedResultDto<EmployeeTravelRecordDto>(
                totalCount,
                recordDtos
            );
        }

        /// <summary>
        /// Prefixes the sort with eTravelRecord because the query rows are anonymous objects
        /// holding the entity; for example, "Name desc" becomes "eTravelRecord.Name desc". A null
        /// or empty value falls back to the record's Name.
        /// </summary>
        private static string NormalizeSorting(string sorting)
        {
            if (sorting.IsNullOrEmpty())
            {
                return $"eTravelRecord.{nameof(EmployeeTravelRecord.Name)}";
            }

            return $"eTravelRecord.{sorting}";
        }

    }

}
