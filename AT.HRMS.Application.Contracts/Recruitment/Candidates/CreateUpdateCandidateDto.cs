using System;

namespace AT.HRMS.Recruitment.Candidates
{
    /// <summary>
    /// Input for creating or updating a candidate; the code is generated, not taken from here.
    /// </summary>
    public class CreateUpdateCandidateDto
    {
        public string Name { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Phone { get; set; } = string.Empty;
        public string CNIC { get; set; } = string.Empty;
        public string Nationality { get; set; } = string.Empty;
        public DateTime AppliedDate { get; set; }
        public int CityId { get; set; }
        public int JobPositionId { get; set; }
        public int GenderId { get; set; }
        public int MaritalStatusId { get; set; }
    }
}
