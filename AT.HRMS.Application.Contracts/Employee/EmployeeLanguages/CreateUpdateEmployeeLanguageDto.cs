namespace AT.HRMS.Employee.EmployeeLanguages
{
    /// <summary>
    /// Input for creating or updating a language known by an employee; skill levels are language skill ids.
    /// </summary>
    public class CreateUpdateEmployeeLanguageDto
    {
        public int EmployeeId { get; set; }
        public int LanguageId { get; set; }
        public int ReadingSkillId { get; set; }
        public int WritingSkillId { get; set; }
        public int UnderstandingSkillId { get; set; }
        public int SpeakingSkillId { get; set; }
    }
}
