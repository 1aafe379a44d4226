/*
 * Criteria for the plan searches; unset fields filter nothing, so an empty instance returns all
 * five plans in the tests. With IsQuickSearch set, the text is matched, and an empty string
 * matches everything.
 */
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Training.Model
{
    public class SearchCoursePlanDto
    {
        public bool IsQuickSearch { get; set; }
        public string? SrchQuickSearch { get; set; }
        public int? CourseCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? ExternalTrainerCode { get; set; }
        public int? InternalTrainerCode { get; set; }
        public byte? Status { get; set; }
        public bool? IsHasDegrees { get; set; }
        public int? ManagerUserCode { get; set; }
        public PagingRequest PagingRequest { get; set; } = new();
    }
}
