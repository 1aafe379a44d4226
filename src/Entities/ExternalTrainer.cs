/*
 * External trainer entity, reached through CoursePlan.ExternalTrainerCode; it has no DbSet and is
 * mapped through that navigation.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    public class ExternalTrainer
    {
        [Key]
        public int ExternalTrainerCode { get; set; }
        public string Name { get; set; } = "";
        public string? Arabic_Name { get; set; }
    }
}
