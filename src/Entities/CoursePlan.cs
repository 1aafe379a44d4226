/*
 * A course plan is one scheduled run of a course, with trainer links, dates, status flags and an
 * owned audit. Each child collection is tied to the plan through the child's CoursePlanCode.
 * Because that key is non-nullable the relationships are required, so by EF convention deletes
 * cascade to all seven kinds of child rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SharedKernel.Global.Entities;

namespace DAL.Training.Entities
{
    public class CoursePlan
    {
        /// <summary>
        /// The database generates this key on insert; the tests read it back from the plan after
        /// SaveChanges.
        /// </summary>
        [Key]
        public int CoursePlanCode { get; set; }
        /// <summary>
        /// A running number kept apart from the key; GetNextCoursePlanNumber returns the highest
        /// stored number plus 1.
        /// </summary>
        public int CoursePlanNumber { get; set; }
        public int CourseCode { get; set; }
        public int? InternalTrainerCode { get; set; }
        public int? ExternalTrainerCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// The tests treat 2 as closed, and such plans drop out of the registration search.
        /// </summary>
        public byte Status { get; set; }
        public bool IsHasDegrees { get; set; }
        public bool IsForAllCompany { get; set; }
        public bool IsDependOnEmployee { get; set; }
        public decimal? Fees { get; set; }
        public int? LanguageCode { get; set; }
        public virtual CreateModify Audit { get; set; } = new();

        [ForeignKey(nameof(CourseCode))]
        public virtual Course? Course { get; set; }
        [ForeignKey(nameof(InternalTrainerCode))]
        public virtual Employee? InternalTrainer { get; set; }
        [ForeignKey(nameof(ExternalTrainerCode))]
        public virtual ExternalTrainer? ExternalTrainer { get; set; }

        /// <summary>
        /// The collections start empty, so a new plan can be filled without null checks; on a
        /// loaded plan the proxy fetches the stored rows on first access.
        /// </summary>
        [ForeignKey(nameof(CoursePlanMedia.CoursePlanCode))]
        public virtual ICollection<CoursePlanMedia> CoursePlanMedias { get; set; } = [];
        [ForeignKey(nameof(CoursePlanOutLine.CoursePlanCode))]
        public virtual ICollection<CoursePlanOutLine> CoursePlanOutLines { get; set; } = [];
        [ForeignKey(nameof(CoursePlanSection.CoursePlanCode))]
        public virtual ICollection<CoursePlanSection> CoursePlanSections { get; set; } = [];
        [ForeignKey(nameof(CoursePlanPosition.CoursePlanCode))]
        public virtual ICollection<CoursePlanPosition> CoursePlanPositions { get; set; } = [];
        [ForeignKey(nameof(CoursePlanLevel.CoursePlanCode))]
        public virtual ICollection<CoursePlanLevel> CoursePlanLevels { get; set; } = [];
        [ForeignKey(nameof(CoursePlanEmployee.CoursePlanCode))]
        public virtual ICollection<CoursePlanEmployee> CoursePlanEmployees { get; set; } = [];
        [ForeignKey(nameof(CoursePlanSession.CoursePlanCode))]
        public virtual ICollection<CoursePlanSession> CoursePlanSessions { get; set; } = [];
    }
}
