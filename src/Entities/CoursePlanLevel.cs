/*
 * Child row linking a plan to one level; LevelCode here is a byte, while Employee's is an int.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class CoursePlanLevel
    {
        [Key]
        public int CoursePlanLevelCode { get; set; }
        public int CoursePlanCode { get; set; }
        public byte LevelCode { get; set; }
    }
}
