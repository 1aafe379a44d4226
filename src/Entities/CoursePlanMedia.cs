/*
 * Child row attaching a media file to a plan. CourseMedia.ConvertToCoursePlanMedia copies in
 * FileName and the audit, which is stored as owned columns.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Training.Entities
{
    public class CoursePlanMedia
    {
        [Key]
        public int CoursePlanMediaCode { get; set; }
        public int CoursePlanCode { get; set; }
        public int CourseMediaCode { get; set; }
        public string FileName { get; set; } = "";
        public virtual CreateModify Audit { get; set; } = new();
    }
}
