/*
 * Generic ABP repository contract for qualification skills, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Qualification.Skills
{
    public interface IQualificationSkillRepository : IRepository<QualificationSkill, int>
    {
    }
}
