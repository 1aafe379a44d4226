namespace SharedKernel.Global.Entities
{
    public class CreateModify
    {
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public int? ModifiedBy { get; set; }

        /// <summary>
        /// Copies the source's audit values into the target and returns the target.
        /// </summary>
        public static CreateModify FillAuditProperty(CreateModify source, CreateModify target)
        {
            target.CreationDate = source.CreationDate;
            target.CreatedBy = source.CreatedBy;
            target.ModificationDate = source.ModificationDate;
            target.ModifiedBy = source.ModifiedBy;
            return target;
        }
    }
}
