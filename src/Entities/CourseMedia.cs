using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Training.Entities
{
    public class CourseMedia
    {
        [Key]
        public int CourseMediaCode { get; set; }
        public string FileName { get; set; } = "";

        /// <summary>
        /// The plan's media row for this media, with the plan's code and a copy of the audit.
        /// </summary>
        public CoursePlanMedia ConvertToCoursePlanMedia(CreateModify audit, int coursePlanCode)
        {
            return new CoursePlanMedia
            {
                CoursePlanCode = coursePlanCode,
                CourseMediaCode = CourseMediaCode,
                FileName = FileName,
                Audit = CreateModify.FillAuditProperty(audit, new CreateModify())
            };
        }
    }
}
