/*
 * Tests CoursePlanRepo against a throwaway SQLite file. The constructor points the static
 * connection string at a new file, creates the schema and seeds courses, HR statuses, employees, a
 * manager link and two media files. Each repository call runs through Use on a new context
 * followed by SaveChanges. Assertions then read through another new context, so they see stored
 * rows rather than tracked objects. Dispose releases pooled connections before deleting the file.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;
using DAL.Training.ApplicationContext;
using DAL.Training.Entities;
using DAL.Training.Model;
using DAL.Training.Repositories;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods.Paging;
using Xunit;

namespace DAL.Training.Tests
{
    // A SQLite file per test and a new context per call; the settings are static, so one class.
    public class CoursePlanRepoTests : IDisposable
    {
        /// <summary>
        /// A fixed creation date lets the audit copies on child rows be compared exactly.
        /// </summary>
        private static readonly DateTime Created = new DateTime(2026, 1, 1);
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own uniquely named file.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.db");

        public CoursePlanRepoTests()
        {
            // This must name the same file as NewContext, so the context and anything reading
            // ConnectionManager see one database.
            ConnectionManager.BranchConnectionString = $"Data Source={_path}";
            // Reset on each test, so the "EG" switch in one test cannot leak into the next.
            AppConfiguration.CountryCode = null;
            using (var context = NewContext())
            {
                // Builds the tables from the model, including HRStatus and SecurityUserEmployee,
                // which have no DbSet.
                context.Database.EnsureCreated();
                // The category names "Health" and "Tech" are what the quick search tests match.
                context.AddRange(new Course { CourseCode = 1, Name = "Safety", CourseCategory = new CourseCategory { CourseCategoryCode = 1, Name = "Health" } },
                                 new Course { CourseCode = 2, Name = "Coding", CourseCategory = new CourseCategory { CourseCategoryCode = 2, Name = "Tech" } });
                // Status 2 leaves HRActive at its default of false.
                context.AddRange(new HRStatus { HRStatusCode = 1, HRActive = true }, new HRStatus { HRStatusCode = 2 });
                // 10 passes the HR status check, 11 only the "EG" Active flag; 12 sits elsewhere.
                context.Employees.AddRange(new Employee { EmployeeCode = 10, SectionCode = 5, PositionCode = 7, LevelCode = 2, HRStatusCode = 1 },
                                           new Employee { EmployeeCode = 11, SectionCode = 5, PositionCode = 7, LevelCode = 2, HRStatusCode = 2, Active = 1 },
                                           new Employee { EmployeeCode = 12, SectionCode = 6, PositionCode = 8, LevelCode = 3, HRStatusCode = 1 });
                // Security user 100 manages employee 10, which the GetAllSearch test relies on.
                context.Add(new SecurityUserEmployee { SecurityUserCode = 100, EmployeeCode = 10 });
                // Media codes 1 and 2 exist; a plan's media code 99 has none.
                context.CourseMedias.AddRange(new CourseMedia { CourseMediaCode = 1, FileName = "Handbook.pdf" }, new CourseMedia { CourseMediaCode = 2, FileName = "Slides.pptx" });
                context.SaveChanges();
            }
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep the file open and make File.Delete fail, so the
            // pools are cleared first.
            SqliteConnection.ClearAllPools();
            File.Delete(_path);
        }

        private TrainingContext NewContext()
        {
            return new TrainingContext(new DbContextOptionsBuilder<TrainingContext>().UseSqlite($"Data Source={_path}").Options);
        }

        /// <summary>
        /// Runs one repository call on a new context and saves it, as a caller does.
        /// </summary>
        private T Use<T>(Func<CoursePlanRepo, T> call)
        {
            // This context is not put in a using block, because the repository's Dispose disposes
            // it, as the last test checks.
            var context = NewContext();
            using (var repo = new CoursePlanRepo(context))
            {
                // Each call turns its result into plain values before disposal, because lazy
                // navigations on the returned entities could not load once the context is gone.
                T result = call(repo);
                context.SaveChanges();
                return result;
            }
        }

        private static CoursePlan Plan(int number, int courseCode = 1)
        {
            // FromDate is January (10 - number), so higher numbers start earlier; a number outside
            // 1 to 9 gives an invalid day and the DateTime constructor throws.
            return new CoursePlan { CoursePlanNumber = number, CourseCode = courseCode, FromDate = new DateTime(2027, 1, 10 - number), ToDate = new DateTime(2027, 2, 1), Status = 1, Audit = new CreateModify { CreationDate = Created, CreatedBy = 1 } };
        }

        private int Add(CoursePlan plan)
        {
            // The save inside Use fills CoursePlanCode with the generated key.
            Use(r => { r.Add(plan); return 0; });
            return plan.CoursePlanCode;
        }

        private CoursePlan Stored(TrainingContext context, int code)
        {
            return context.CoursePlans.Single(p => p.CoursePlanCode == code);
        }

        [Fact]
        public void Add_KeepsKnownMediaAndRekeysOutlinesUnderTheirParents()
        {
            Guid root = Guid.NewGuid(), child = Guid.NewGuid();
            var plan = Plan(1);
            plan.CoursePlanMedias = [new() { CourseMediaCode = 1 }, new() { CourseMediaCode = 99 }];
            // The child comes before its root, so the rekeying cannot depend on list order;
            // Guid.Empty marks the root.
            plan.CoursePlanOutLines = [new() { CoursePlanOutLineCode = child, ParentCode = root }, new() { CoursePlanOutLineCode = root, ParentCode = Guid.Empty }];
            plan.CoursePlanSections = [new() { SectionCode = 5 }];
            int code = Add(plan);

            using var context = NewContext();
            var stored = Stored(context, code);
            // Media 99 is dropped; the kept row takes its name from CourseMedia and its creation
            // date from the plan's audit.
            var media = Assert.Single(stored.CoursePlanMedias);
            Assert.Equal(("Handbook.pdf", Created), (media.FileName, media.Audit.CreationDate));
            var outlines = stored.CoursePlanOutLines.ToList();
            var storedRoot = Assert.Single(outlines, p => p.ParentCode == null);
            // The parent link follows the root to its new code.
            Assert.Equal(storedRoot.CoursePlanOutLineCode, Assert.Single(outlines, p => p.ParentCode != null).ParentCode);
            // Both outlines get codes other than the ones sent.
            Assert.DoesNotContain(outlines, p => p.CoursePlanOutLineCode == root || p.CoursePlanOutLineCode == child);
            Assert.All(outlines, p => Assert.Equal(Created, p.Audit!.CreationDate));
            Assert.Equal(5, Assert.Single(stored.CoursePlanSections).SectionCode);
        }

        [Fact]
        public void Edit_KeepsCreationAuditAndStoredMediaAndReconcilesOutlines()
        {
            var plan = Plan(1);
            plan.CoursePlanMedias = [new() { CourseMediaCode = 1 }];
            plan.CoursePlanOutLines = [new() { CoursePlanOutLineCode = Guid.NewGuid(), Name = "kept" }, new() { CoursePlanOutLineCode = Guid.NewGuid(), Name = "dropped" }];
            plan.CoursePlanPositions = [new() { PositionCode = 7 }];
            int code = Add(plan);
            // The kept outline's code is taken from the plan object after Add, and the edit sends
            // it back to name that row.
            Guid kept = plan.CoursePlanOutLines.Single(p => p.Name == "kept").CoursePlanOutLineCode, added = Guid.NewGuid();

            var edit = Plan(1);
            edit.CoursePlanCode = code;
            edit.Status = 2;
            // The edit tries CreatedBy 9 and no creation date; the assertion below expects the
            // stored creation audit, with CreatedBy 1, to survive.
            edit.Audit = new CreateModify { CreatedBy = 9, ModifiedBy = 2 };
            // "renamed" points at a parent that is new in this same edit; the tests expect that
            // parent to get a fresh code and the link to follow it.
            edit.CoursePlanOutLines = [new() { CoursePlanOutLineCode = kept, CoursePlanCode = code, Name = "renamed", ParentCode = added }, new() { CoursePlanOutLineCode = added, CoursePlanCode = code, Name = "new" }];
            // No media or positions are sent, so the stored media should stay and the positions
            // should end up empty.
            edit.CoursePlanSections = [new() { CoursePlanCode = code, SectionCode = 6 }];
            Use(r => { r.Edit(edit); return 0; });

            using var context = NewContext();
            var stored = Stored(context, code);
            Assert.Equal((Created, 1, 2, (byte)2), (stored.Audit.CreationDate, stored.Audit.CreatedBy, stored.Audit.ModifiedBy, stored.Status));
            // Sorting makes the name check independent of row order.
            Assert.Equal(["new", "renamed"], stored.CoursePlanOutLines.Select(p => p.Name).Order());
            Assert.DoesNotContain(stored.CoursePlanOutLines, p => p.CoursePlanOutLineCode == added);
            Assert.Equal(stored.CoursePlanOutLines.Single(p => p.Name == "new").CoursePlanOutLineCode, stored.CoursePlanOutLines.Single(p => p.Name == "renamed").ParentCode);
            Assert.Equal(1, Assert.Single(stored.CoursePlanMedias).CourseMediaCode);
            Assert.Empty(stored.CoursePlanPositions);
            Assert.Equal(6, Assert.Single(stored.CoursePlanSections).SectionCode);
        }

        [Fact]
        public void Edit_ReplacesMediaWhenSomeComeIn()
        {
            var plan = Plan(1);
            plan.CoursePlanMedias = [new() { CourseMediaCode = 1 }];
            int code = Add(plan);
            var edit = Plan(1);
            edit.CoursePlanCode = code;
            // Media sent in an edit replace the stored ones: code 1 goes and code 2, Slides.pptx,
            // takes its place.
            edit.CoursePlanMedias = [new() { CourseMediaCode = 2 }];
            Use(r => { r.Edit(edit); return 0; });

            using var context = NewContext();
            Assert.Equal("Slides.pptx", Assert.Single(Stored(context, code).CoursePlanMedias).FileName);
        }

        [Fact]
        public void ChangeCoursePlanStatus_ChangesOnlyStatusAndAudit()
        {
            int code = Add(Plan(1));
            // ToDate is set here only to show that the status change ignores fields other than
            // status and modification audit.
            Use(r => { r.ChangeCoursePlanStatus(new CoursePlan { CoursePlanCode = code, Status = 3, ToDate = Created, Audit = new CreateModify { ModifiedBy = 4 } }); return 0; });

            using var context = NewContext();
            var stored = Stored(context, code);
            Assert.Equal(((byte)3, 4, 1, Created), (stored.Status, stored.Audit.ModifiedBy, stored.Audit.CreatedBy, stored.Audit.CreationDate));
            // The original end date from Plan stays.
            Assert.Equal(new DateTime(2027, 2, 1), stored.ToDate);
        }

        [Fact]
        public void Remove_DeletesThePlanWithAllItsChildRows()
        {
            var plan = Plan(1);
            plan.CoursePlanMedias = [new() { CourseMediaCode = 1 }];
            plan.CoursePlanOutLines = [new() { CoursePlanOutLineCode = Guid.NewGuid() }];
            plan.CoursePlanSections = [new() { SectionCode = 5 }];
            plan.CoursePlanPositions = [new() { PositionCode = 7 }];
            plan.CoursePlanLevels = [new() { LevelCode = 2 }];
            plan.CoursePlanEmployees = [new() { EmployeeCode = 10 }];
            plan.CoursePlanSessions = [new()];
            int code = Add(plan);
            // The plan is fetched in the same context, so Remove works on a tracked entity.
            Use(r => { r.Remove(r.GetById(code)); return 0; });

            using var context = NewContext();
            // Summing the counts over every table checks that all are empty at once.
            Assert.Equal(0, context.CoursePlans.Count() + context.CoursePlanMedias.Count() + context.CoursePlanOutLines.Count() + context.CoursePlanSections.Count()
                            + context.CoursePlanPositions.Count() + context.CoursePlanLevels.Count() + context.CoursePlanEmployees.Count() + context.CoursePlanSessions.Count());
        }

        [Fact]
        public void Reads_FindPlansByIdAndCourseAndANullCourseReturnsAll()
        {
            int first = Add(Plan(1));
            Add(Plan(2, 2));

            Assert.Equal(1, Use(r => r.GetById(first).CoursePlanNumber));
            Assert.Equal(2, Use(r => r.GetAll().Count()));
            Assert.Equal(2, Use(r => r.GetByCourseCode(2).Single().CoursePlanNumber));
            // A null course code applies no filter, so both plans come back.
            Assert.Equal(2, Use(r => r.GetByCourseCode(null).Count()));
        }

        [Fact]
        public void GetPagedSearch_FiltersFieldsOrQuickTextAndPages()
        {
            Add(Plan(1));
            Add(Plan(2, 2));

            Assert.Equal(2, Use(r => r.GetPagedSearch(new SearchCoursePlanDto { CourseCode = 2 }).Items.Single().CoursePlanNumber));
            // "Tech" is the category of course 2, so only plan 2 matches.
            Assert.Equal(2, Use(r => r.GetPagedSearch(new SearchCoursePlanDto { IsQuickSearch = true, SrchQuickSearch = "Tech" }).Items.Single().CoursePlanNumber));
            // An empty quick text matches both plans; page size 1 then gives a total of 2 with one
            // item.
            var all = Use(r => r.GetPagedSearch(new SearchCoursePlanDto { IsQuickSearch = true, SrchQuickSearch = "", PagingRequest = new PagingRequest { PageSize = 1 } }));
            Assert.Equal((2, 1), (all.TotalCount, all.Items.Count));
        }

        /// <summary>
        /// 1 company-wide and naming employee 10, 2 naming 10, 3 covering 10 by section, 4 covering
        /// only 12, 5 company-wide but closed (status 2).
        /// </summary>
        private void AddAudiencePlans()
        {
            var companyWide = Plan(1);
            // The chained assignment sets both flags to true.
            companyWide.IsForAllCompany = companyWide.IsDependOnEmployee = true;
            companyWide.CoursePlanEmployees = [new() { EmployeeCode = 10 }];
            var named = Plan(2);
            named.IsDependOnEmployee = true;
            named.CoursePlanEmployees = [new() { EmployeeCode = 10 }];
            var covered = Plan(3);
            covered.CoursePlanSections = [new() { SectionCode = 5 }];
            // Course 2 is in "Tech", which the registration quick search test relies on.
            var other = Plan(4, 2);
            other.CoursePlanSections = [new() { SectionCode = 6 }];
            var closed = Plan(5);
            closed.IsForAllCompany = true;
            closed.Status = 2;
            // Each plan is added in its own call and context, so their keys come out in this
            // order.
            foreach (var plan in new[] { companyWide, named, covered, other, closed })
            {
                Add(plan);
            }
        }

        [Fact]
        public void GetAllSearch_GivesAManagerEachOfTheirPlansOnce()
        {
            AddAudiencePlans();

            // Employee 10's manager gets plans 1, 2 and 3, plus the company-wide plan 5 despite
            // its closed status. Plan 1 appears once although it is both company-wide and naming
            // employee 10, and plan 4 is left out. Sorting ignores the result order.
            Assert.Equal([1, 2, 3, 5], Use(r => r.GetAllSearch(new SearchCoursePlanDto { ManagerUserCode = 100 }).Select(p => p.CoursePlanNumber).Order().ToList()));
            // With no manager given, every plan comes back.
            Assert.Equal(5, Use(r => r.GetAllSearch(new SearchCoursePlanDto()).Count));
        }

        [Fact]
        public void RegistrationSearch_OffersOpenPlansForTheEmployeeByStartDate()
        {
            AddAudiencePlans();

            // Plan 3 starts on 7 January, plan 2 on the 8th and plan 1 on the 9th, so this is
            // ascending FromDate. Closed plan 5 and plan 4, in section 6, are left out.
            Assert.Equal([3, 2, 1], Use(r => r.GetPagedSearch(new SearchCoursePlanRegistrationDto { EmployeeCode = 10 }).Items.Select(p => p.CoursePlanNumber).ToList()));
            // With no employee given, the four open plans remain once plan 5 is excluded by its
            // status of 2.
            Assert.Equal(4, Use(r => r.GetPagedSearch(new SearchCoursePlanRegistrationDto()).TotalCount));
            // Only plan 4 uses course 2, whose category is "Tech".
            Assert.Equal(4, Use(r => r.GetPagedSearch(new SearchCoursePlanRegistrationDto { IsQuickSearch = true, SrchQuickSearch = "Tech" }).Items.Single().CoursePlanNumber));
        }

        [Fact]
        public void GetEmployeesCode_FiltersByThePlanAndHRStatusOrTheEGActiveFlag()
        {
            var plan = Plan(1);
            plan.CoursePlanSections = [new() { SectionCode = 5 }];
            plan.CoursePlanLevels = [new() { LevelCode = 2 }];
            int code = Add(plan);

            // Employees 10 and 11 share section 5 and level 2, but with no country set only 10
            // passes, having an active HR status.
            Assert.Equal([10], Use(r => r.GetEmployeesCodeByPositionsAndLevelsAndSections(code).Select(p => p.EmployeeCode).ToList()));
            // "EG" switches the check to Employee.Active, which only 11 sets.
            AppConfiguration.CountryCode = "EG";
            Assert.Equal([11], Use(r => r.GetEmployeesCodeByPositionsAndLevelsAndSections(code).Select(p => p.EmployeeCode).ToList()));
        }

        [Fact]
        public void GetNextCoursePlanNumber_StartsAt1ThenFollowsTheHighest()
        {
            Assert.Equal(1, Use(r => r.GetNextCoursePlanNumber()));
            Add(Plan(5));
            // Plan number 5 gives 6, so the next number follows the highest stored number rather
            // than the plan count.
            Assert.Equal(6, Use(r => r.GetNextCoursePlanNumber()));
        }

        [Fact]
        public void CheckCourseMediaFile_IgnoresCase()
        {
            var plan = Plan(1);
            plan.CoursePlanMedias = [new() { CourseMediaCode = 1 }];
            Add(plan);

            Assert.True(Use(r => r.CheckCourseMediaFileExistsInCoursePlanMedias("HANDBOOK.PDF")));
            // Slides.pptx exists as a CourseMedia row but is attached to no plan, so it does not
            // count.
            Assert.False(Use(r => r.CheckCourseMediaFileExistsInCoursePlanMedias("Slides.pptx")));
        }

        [Fact]
        public void Dispose_DisposesTheContext()
        {
            var context = NewContext();
            new CoursePlanRepo(context).Dispose();
            // Any query on the context after the repository is disposed throws
            // ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => context.CoursePlans.Count());
        }
    }
}
