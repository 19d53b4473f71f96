/*
 * Generic ABP repository contract for qualification languages, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Qualification.Languages
{
    public interface IQualificationLanguageRepository : IRepository<QualificationLanguage, int>
    {
    }
}
