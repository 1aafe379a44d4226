namespace DAL.Training.Entities
{
    /// <summary>
    /// The employees a security user manages. Read with plain SQL only; in the model so that
    /// creating the database creates its table.
    /// </summary>
    public class SecurityUserEmployee
    {
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
