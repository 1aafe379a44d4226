/*
 * One node of a plan's outline tree, keyed by a Guid; ParentCode holds another node's code, and
 * stored roots hold null.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.Training.Entities
{
    public class CoursePlanOutLine
    {
        [Key]
        public Guid CoursePlanOutLineCode { get; set; }
        public Guid? ParentCode { get; set; }
        public int CoursePlanCode { get; set; }
        public string? Name { get; set; }
        public virtual CreateModify? Audit { get; set; }
    }
}
