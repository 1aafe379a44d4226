/*
 * Category entity keyed by CourseCategoryCode; each Course references one through
 * CourseCategoryCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class CourseCategory
    {
        [Key]
        public int CourseCategoryCode { get; set; }
        public string Name { get; set; } = "";
        public string? Arabic_Name { get; set; }
    }
}
