using Volo.Abp.Application.Dtos;

namespace AT.HRMS.Employee.EmployeeLanguages
{
    /// <summary>
    /// A language known by an employee as returned to callers, with the language and skill level names.
    /// </summary>
    public class EmployeeLanguageDto : EntityDto<int>
    {
        public int EmployeeId { get; set; }
        public int LanguageId { get; set; }
        public string LanguageName { get; set; } = string.Empty;
        public int ReadingSkillId { get; set; }
        public string ReadingSkillName { get; set; } = string.Empty;
        public int WritingSkillId { get; set; }
        public string WritingSkillName { get; set; } = string.Empty;
        public int UnderstandingSkillId { get; set; }
        public string UnderstandingSkillName { get; set; } = string.Empty;
        public int SpeakingSkillId { get; set; }
        public string SpeakingSkillName { get; set; } = string.Empty;
    }
}
