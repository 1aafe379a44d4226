/*
 * Child row of a plan that holds only its own key and the plan's code.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class CoursePlanSession
    {
        [Key]
        public int CoursePlanSessionCode { get; set; }
        public int CoursePlanCode { get; set; }
    }
}
