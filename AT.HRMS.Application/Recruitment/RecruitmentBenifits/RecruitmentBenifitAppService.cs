/*
 * Exposes create, read, update, delete and paged, sorted listing of recruitment benefit records
 * keyed by int through the inherited CRUD service, with every call gated by the
 * "HRMS.RecruitmentBenifits" authorization policy.
 */
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;

namespace AT.HRMS.Recruitment.RecruitmentBenifits
{
    [Authorize("HRMS.RecruitmentBenifits")]
    public class RecruitmentBenifitAppService : CrudAppService<RecruitmentBenifit,RecruitmentBenifitDto,int,PagedAndSortedResultRequestDto,CreateUpdateRecruitmentBenifitDto>,IRecruitmentBenifitService
    {
        public RecruitmentBenifitAppService(IRecruitmentBenifitRepository recruitmentBenifitrepository) : base(recruitmentBenifitrepository)
        {

        }

    }
}
