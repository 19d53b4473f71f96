/*
 * Generic ABP repository contract for qualification certifications, keyed by int.
 */
using Volo.Abp.Domain.Repositories;

namespace AT.HRMS.Qualification.Certifications
{
    public interface IQualificationCertificationRepository : IRepository<QualificationCertification, int>
    {
    }
}
