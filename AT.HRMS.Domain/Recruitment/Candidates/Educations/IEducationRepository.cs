/*
 * Generic ABP repository contract for candidate education rows, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.Candidates.Educations
{
    public interface IEducationRepository : IRepository<Education, int>
    {
    }
}
