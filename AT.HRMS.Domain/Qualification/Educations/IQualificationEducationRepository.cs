/*
 * Generic ABP repository contract for qualification education names, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Qualification.Educations
{
    public interface IQualificationEducationRepository : IRepository<QualificationEducation, int>
    {
    }
}
