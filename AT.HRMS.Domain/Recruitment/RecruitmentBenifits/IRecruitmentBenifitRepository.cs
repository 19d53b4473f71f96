/*
 * Generic ABP repository contract for recruitment benefits, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.RecruitmentBenifits
{
    public interface IRecruitmentBenifitRepository : IRepository<RecruitmentBenifit, int>
    {
    }
}
