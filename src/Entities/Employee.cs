using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    /// <summary>
    /// An employee; a plan's internal trainer is one too.
    /// </summary>
    public class Employee
    {
        [Key]
        public int EmployeeCode { get; set; }
        public string Name { get; set; } = "";
        public string? Arabic_Name { get; set; }
        public int SectionCode { get; set; }
        public int PositionCode { get; set; }
        public int LevelCode { get; set; }
        public int? HRStatusCode { get; set; }
        public int Active { get; set; }
    }
}
