/*
 * Serves visitor transactions through the framework's generic CRUD service. Create, update and
 * delete come from the base service, while both reads are replaced so that each result also
 * carries the visitor type, department and employee names and the transaction's visitor items.
 * Both reads build left-joined LINQ queries over the repositories' queryables and end with a
 * mapped DTO whose name fields are filled in by hand. The list read sorts with a dynamic string
 * from NormalizeSorting, which prefixes the caller's field with the anonymous row's visitorTran
 * member.
 */
using AT.HRMS.Employee.Employees;
using AT.HRMS.Organization.Departments;
using AT.HRMS.VisitorTransaction.VisitorItems;
using AT.HRMS.VisitorTransaction.VisitorTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.VisitorTransaction.VisitorTransactions;

[Authorize("HRMS.VisitorTransactions")]
public class VisitorTransactionAppService
    : CrudAppService<VisitorTransaction, VisitorTransactionDto, int, PagedAndSortedResultRequestDto, CreateUpdateVisitorTransactionDto>,
        IVisitorTransactionService
{
    private readonly IVisitorTransactionRepository _visitorTransactionRepository;
    private readonly IVisitorTypeRepository _visitorTypeRepository;
    private readonly IDepartmentRepository _departmentRepository;
    private readonly IEmployeeRepository _employeeRepository;
    private readonly IVisitorItemRepository _visitorItemRepository;

    public VisitorTransactionAppService(IVisitorTransactionRepository visitorTransactionRepository,
                                        IVisitorTypeRepository visitorTypeRepository,
                                        IDepartmentRepository departmentRepository,
                                        IEmployeeRepository employeeRepository,
                                        IVisitorItemRepository visitorItemRepository) : base(visitorTransactionRepository)
    {
        _departmentRepository = departmentRepository;
        _employeeRepository = employeeRepository;
        _visitorTransactionRepository = visitorTransactionRepository;
        _visitorTypeRepository = visitorTypeRepository;
        _visitorItemRepository = visitorItemRepository;
        // Create, update and delete each check their own child permission on top of the class-wide
        // HRMS.VisitorTransactions requirement.
        CreatePolicyName = "HRMS.VisitorTransactions.Create";
        UpdatePolicyName = "HRMS.VisitorTransactions.Edit";
        DeletePolicyName = "HRMS.VisitorTransactions.Delete";
    }

    /// <summary>
    /// Loads one transaction and its looked-up names with a single joined query, then loads its
    /// items with a second query. Each step below narrows or extends the same deferred query, so
    /// nothing runs until FirstOrDefaultAsync.
    /// </summary>
    public override async Task<VisitorTransactionDto> GetAsync(int id)
    {
        var visitorTransaction = 
            from visitorTran in await _visitorTransactionRepository.GetQueryableAsync()
            where visitorTran.Id == id
            select visitorTran;

        // Left join: a transaction whose type id matches no type still yields a row, with
        // visitorType set to null.
        var visitorTransactionWithType =
            from visitorTran in visitorTransaction
            join visitorType in await _visitorTypeRepository.GetQueryableAsync() on visitorTran.VisitorTypeId equals visitorType.Id
            into tempVisitorType
            from tempType in tempVisitorType.DefaultIfEmpty()
            select new
            {
                visitorTran,
                visitorType = tempType
            };

        var visitorTransactionWithDepartment =
            from withType in visitorTransactionWithType
            join dept in await _departmentRepository.GetQueryableAsync() on withType.visitorTran.VisitToDepartmentId equals dept.Id
            into tempDepartment
            from tempDept in tempDepartment.DefaultIfEmpty()
            select new
            {
                withType,
                department = tempDept
            };

        // FirstOrDefaultAsync returns null when the id matches nothing, which is answered as not found.
        var toBeBindedVisitorTransaction = await (
            from withDepartment in visitorTransactionWithDepartment
            join emp in await _employeeRepository.GetQueryableAsync() on withDepartment.withType.visitorTran.VisitToEmployeeId equals emp.Id into tempEmployee
            from tempEmp in tempEmployee.DefaultIfEmpty()
            select new
            {
                visitorTran = withDepartment.withType.visitorTran,
                employeeName = (tempEmp == null) ? "" : tempEmp.Name,
                VisitorTypeName = withDepartment.withType.visitorType.Name,
                departmentName = (withDepartment.department == null) ? "" : withDepartment.department.Name
            }).FirstOrDefaultAsync();
        if (toBeBindedVisitorTransaction == null)
        {
            throw new EntityNotFoundException(typeof(VisitorTransaction), id);
        }

        // Maps the entity's fields first, then overwrites the three name fields, which come from
        // the joins and not from the entity.
        var visitTran = ObjectMapper.Map<VisitorTransaction, VisitorTransactionDto>(toBeBindedVisitorTransaction.visitorTran);
        visitTran.VisitToEmployeeName = toBeBindedVisitorTransaction.employeeName;
        visitTran.DepartmentName = toBeBindedVisitorTransaction.departmentName;
        visitTran.VisitorTypeName = toBeBindedVisitorTransaction.VisitorTypeName;

        // Items are read separately so that the joined query above stays at one row per
        // transaction.
        var visitorItems = await (await _visitorItemRepository.GetQueryableAsync())
            .Where(x => x.VisitorTransactionId == id)
            .ToListAsync();
        visitTran.VisitorItemDtos = ObjectMapper.Map<List<VisitorItem>, List<VisitorItemDto>>(visitorItems);

        return visitTran;
    }

    /// <summary>
    /// One page of the current tenant's transactions, in the asked order, each with its items.
    /// </summary>
    public override async Task<PagedResultDto<VisitorTransactionDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var visitorTransactions = await _visitorTransactionRepository.GetQueryableAsync();
        var visitorTypes = await _visitorTypeRepository.GetQueryableAsync();
        var departments = await _departmentRepository.GetQueryableAsync();
        var employees = await _employeeRepository.GetQueryableAsync();
        var visitorItems = await _visitorItemRepository.GetQueryableAsync();

        // Sorting, skipping and taking happen here, before the item join, so a page holds
        // MaxResultCount transactions rather than that many item rows. The type name comes from a
        // correlated subquery instead of a join.
        var mappedVisitorTransactions = visitorTransactions.Select(entity => new
        {
            visitorTran = entity,
            visitorTypeName = (visitorTypes.Where(x => x.Id == entity.VisitorTypeId).Select(x => x.Name).FirstOrDefault())
        }).OrderBy(NormalizeSorting(input.Sorting)).Skip(input.SkipCount).Take(input.MaxResultCount);

        // Each transaction yields one row per item, or a single row with a null item when it has
        // none. For example, a transaction with three items gives three rows that repeat the same
        // transaction and names. The second OrderBy reapplies the caller's order to these joined
        // rows.
        var toBeBindedVisitorTransactions = await (
            from visitortran in mappedVisitorTransactions
            join dept in departments on visitortran.visitorTran.VisitToDepartmentId equals dept.Id 
            into tempDepartment
            from tempDept in tempDepartment.DefaultIfEmpty()
            join emp in employees on visitortran.visitorTran.VisitToEmployeeId equals emp.Id into tempEmployee
            from tempEmp in tempEmployee.DefaultIfEmpty()
            join visitorItem in visitorItems on visitortran.visitorTran.Id equals visitorItem.VisitorTransactionId into tempVisitorItem
            from tempVisitorItems in tempVisitorItem.DefaultIfEmpty()
            select new
            {
                visitorTran = visitortran.visitorTran,
                employeeName = (tempEmp == null) ? "" : tempEmp.Name,
                VisitorTypeName = visitortran.visitorTypeName,
                departmentName = (tempDept == null) ? "" : tempDept.Name,
                visitoritem = tempVisitorItems
            }).OrderBy(NormalizeSorting(input.Sorting)).ToListAsync();
        // Grouping in memory collapses the repeated rows back to one DTO per transaction and takes
        // the names from the first row. LINQ to Objects keeps groups in the order their first rows
        // appear, so the sort order survives.
        var mappedVisitorTran = toBeBindedVisitorTransactions.GroupBy(i => i.visitorTran.Id).Select(group =>
        {
            var visitTran = ObjectMapper.Map<VisitorTransaction, VisitorTransactionDto>(group.First().visitorTran);
            visitTran.VisitToEmployeeName = group.First().employeeName;
            visitTran.DepartmentName = group.First().departmentName;
            visitTran.VisitorTypeName = group.First().VisitorTypeName;
            // The null filter drops the entry produced by the single null-item row of a
            // transaction without items, which leaves an empty list.
            visitTran.VisitorItemDtos = group.Select(i => ObjectMapper.Map<VisitorItem, VisitorItemDto>(i.visitoritem)).Where(x => x != null).ToList();
            return visitTran;
        }).ToList();

        // The total counts every transaction in the unpaged queryable, so a client can work out
        // the number of pages.
        var totalCount = await visitorTransactions.CountAsync();

        return new PagedResultDto<VisitorTransactionDto>
            (
            totalCount,
            mappedVisitorTran
            );
    }

    /// <summary>
    /// Turns the caller's Dynamic LINQ sort clause into one on the visitorTran member. For example,
    /// null or empty gives "visitorTran.Name", and "Name desc" gives "visitorTran.Name desc".
    /// </summary>
    private static string NormalizeSorting(string sorting)
    {
        if (sorting.IsNullOrEmpty())
        {
            return "visitorTran.Name";
        }

        return $"visitorTran.{sorting}";
    }
}
