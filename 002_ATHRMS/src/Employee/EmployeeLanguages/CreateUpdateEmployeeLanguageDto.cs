namespace AT.HRMS.Employee.EmployeeLanguages
{
    /// <summary>
    /// Input for creating or updating a language known by an employee; skill levels are language skill ids.
    /// </summary>
    public class CreateUpdateEmployeeLanguageDto
    {
        public int EmployeeId { get; set; }
        public int LanguageId { get; set; }
        public int ReadingSkill { get; set; }
        public int WrittingSkill { get; set; }
        public int UnderstandingSkill { get; set; }
        public int SpeakingSkill { get; set; }
    }
}
