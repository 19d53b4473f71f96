/*
 * Generic ABP repository contract for candidates, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Recruitment.Candidates
{
    public interface ICandidateRepository : IRepository<Candidate, int>
    {
    }
}
