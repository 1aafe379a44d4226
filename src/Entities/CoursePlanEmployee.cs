/*
 * Child row naming one employee for a plan; its own key is generated on insert.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class CoursePlanEmployee
    {
        [Key]
        public int CoursePlanEmployeeCode { get; set; }
        public int CoursePlanCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
