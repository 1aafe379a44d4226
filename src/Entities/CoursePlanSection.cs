/*
 * Child row linking a plan to one section; the tests match it against Employee.SectionCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class CoursePlanSection
    {
        [Key]
        public int CoursePlanSectionCode { get; set; }
        public int CoursePlanCode { get; set; }
        public int SectionCode { get; set; }
    }
}
