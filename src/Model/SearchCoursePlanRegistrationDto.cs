/*
 * Criteria for the registration search, which in the tests leaves out plans with status 2 and
 * quick-matches the category name.
 */
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Training.Model
{
    public class SearchCoursePlanRegistrationDto
    {
        public bool IsQuickSearch { get; set; }
        public string? SrchQuickSearch { get; set; }
        public int? CourseCategoryCode { get; set; }
        public bool? IsHasFees { get; set; }
        public int? CourseCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? CoursePlanCode { get; set; }
        public int? InternalTrainerCode { get; set; }
        public int? ExternalTrainerCode { get; set; }
        public int? CourseLevel { get; set; }
        public int? LanguageCode { get; set; }
        /// <summary>
        /// Limits the results to open plans aimed at this employee, which the tests expect ordered
        /// by FromDate.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public PagingRequest PagingRequest { get; set; } = new();
    }
}
