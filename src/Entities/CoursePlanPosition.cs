/*
 * Child row linking a plan to one position code; its own key is generated on insert.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class CoursePlanPosition
    {
        [Key]
        public int CoursePlanPositionCode { get; set; }
        public int CoursePlanCode { get; set; }
        public int PositionCode { get; set; }
    }
}
