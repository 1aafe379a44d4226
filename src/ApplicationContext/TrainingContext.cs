/*
 * EF Core context for the training tables. The caller supplies the provider through options, and
 * OnConfiguring adds lazy-loading proxies on top; this is why the navigations across the entities
 * are virtual.
 */
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;
using DAL.Training.Entities;

namespace DAL.Training.ApplicationContext
{
    public class TrainingContext : DbContext
    {
        public TrainingContext(DbContextOptions<TrainingContext> options) : base(options)
        {
        }

        public DbSet<CoursePlan> CoursePlans { get; set; }
        public DbSet<CourseMedia> CourseMedias { get; set; }
        public DbSet<CoursePlanMedia> CoursePlanMedias { get; set; }
        public DbSet<CoursePlanOutLine> CoursePlanOutLines { get; set; }
        public DbSet<CoursePlanSection> CoursePlanSections { get; set; }
        public DbSet<CoursePlanPosition> CoursePlanPositions { get; set; }
        public DbSet<CoursePlanLevel> CoursePlanLevels { get; set; }
        public DbSet<CoursePlanEmployee> CoursePlanEmployees { get; set; }
        public DbSet<CoursePlanSession> CoursePlanSessions { get; set; }
        public DbSet<Employee> Employees { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Plans are loaded without Include; their children and navigations load on first use.
            optionsBuilder.UseLazyLoadingProxies();
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Audit values are stored as columns of each owning table rather than in a table of
            // their own.
            modelBuilder.Owned<CreateModify>();
            modelBuilder.Entity<HRStatus>();
            // The class has no [Key] property, so EF needs this composite key to map it at all.
            modelBuilder.Entity<SecurityUserEmployee>().HasKey(p => new { p.SecurityUserCode, p.EmployeeCode });
        }
    }
}
