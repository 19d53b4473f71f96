/*
 * Contract for applying database schema migrations asynchronously, with the mechanism supplied by
 * implementations.
 */
using System.Threading.Tasks;

namespace AT.HRMS.Data;

public interface IHRMSDbSchemaMigrator
{
    Task MigrateAsync();
}
