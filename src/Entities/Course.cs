/*
 * Course entity keyed by CourseCode. The non-nullable CourseCategoryCode makes the category
 * required, and the virtual navigation loads it lazily. The tests' quick searches find plans by
 * this category's name, such as "Tech".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Training.Entities
{
    public class Course
    {
        [Key]
        public int CourseCode { get; set; }
        public int CourseCategoryCode { get; set; }
        public string Name { get; set; } = "";
        public string? Arabic_Name { get; set; }
        public string? CourseDescription { get; set; }
        public string? CourseRequirments { get; set; }
        public string? CourseInfo { get; set; }
        public string? CourseContents { get; set; }
        public int? CourseLevel { get; set; }

        [ForeignKey(nameof(CourseCategoryCode))]
        public virtual CourseCategory? CourseCategory { get; set; }
    }
}
