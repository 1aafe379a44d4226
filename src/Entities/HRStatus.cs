using System.ComponentModel.DataAnnotations;

namespace DAL.Training.Entities
{
    /// <summary>
    /// Read with plain SQL only; in the model so that creating the database creates its table.
    /// </summary>
    public class HRStatus
    {
        [Key]
        public int HRStatusCode { get; set; }
        public bool HRActive { get; set; }
    }
}
