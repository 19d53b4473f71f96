/*
 * Shared database naming constants, an "App" table prefix and a null schema.
 */
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace AT.HRMS;
public static class HRMSConsts
{
    public const string DbTablePrefix = "App";
    /// <summary>
    /// A null schema leaves tables in the database provider's default schema.
    /// </summary>
    public const string DbSchema = null;
}
