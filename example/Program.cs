/*
 * Exercises each repository call once against a fresh SQLite file and prints what each returns.
 * The static connection string and country code are set first, and a TrainingContext is built on
 * the same file. The schema is recreated and seeded with a course, two HR statuses, two employees,
 * a manager link and one media file. The repository then works on that one context: each write is
 * followed by SaveChanges, with reads in between.
 */
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;
using DAL.Training.ApplicationContext;
using DAL.Training.Entities;
using DAL.Training.Model;
using DAL.Training.Repositories;
using DALTATO.Dapper;

// The caller's part: settings at the start, a context on the SQLite file, the rows that the calls read.
string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "training-example.db");
// The context below is built from this same string, so it and anything reading ConnectionManager
// reach one SQLite file.
ConnectionManager.BranchConnectionString = $"Data Source={path}";
// Steers the employee-targeting query; the tests show "EG" switching it from the HR status check
// to Employee.Active.
AppConfiguration.CountryCode = "SA";

var context = new TrainingContext(new DbContextOptionsBuilder<TrainingContext>().UseSqlite(ConnectionManager.BranchConnectionString).Options);
// Deleting first gives each run an empty schema, so the fixed keys seeded below cannot collide
// with an earlier run's rows.
context.Database.EnsureDeleted();
context.Database.EnsureCreated();

// The category is inserted through the navigation along with the course; the quick search for
// "Health" below matches this category name.
context.Add(new Course { CourseCode = 1, Name = "Safety", CourseCategory = new CourseCategory { CourseCategoryCode = 1, Name = "Health" } });
context.Add(new HRStatus { HRStatusCode = 1, HRActive = true });
// Omar gets this inactive status, so under the tests' rule only Amal passes the HR status check.
context.Add(new HRStatus { HRStatusCode = 2, HRActive = false });
context.Employees.Add(new Employee { EmployeeCode = 10, Name = "Amal", SectionCode = 5, PositionCode = 7, LevelCode = 2, HRStatusCode = 1 });
context.Employees.Add(new Employee { EmployeeCode = 11, Name = "Omar", SectionCode = 5, PositionCode = 7, LevelCode = 2, HRStatusCode = 2 });
// Makes security user 100 the manager of Amal for the GetAllSearch call below.
context.Add(new SecurityUserEmployee { SecurityUserCode = 100, EmployeeCode = 10 });
context.CourseMedias.Add(new CourseMedia { CourseMediaCode = 1, FileName = "Handbook.pdf" });
// The seed rows must be saved before the repository reads them.
context.SaveChanges();

// Disposing the repository also disposes the context, as a test checks.
using (var repo = new CoursePlanRepo(context))
{
    // Guid.Empty marks the root, and the child names root as its parent; the tests expect Add to
    // give both new codes, keep the link and set the root's parent to null.
    Guid root = Guid.NewGuid();
    // Media 99 has no CourseMedia row, and the tests expect only known media to be stored, each
    // with a copy of the plan's audit.
    var plan = new CoursePlan
    {
        CoursePlanNumber = repo.GetNextCoursePlanNumber(),
        CourseCode = 1,
        InternalTrainerCode = 10,
        FromDate = new DateTime(2027, 1, 10),
        ToDate = new DateTime(2027, 1, 14),
        Status = 1,
        Audit = new CreateModify { CreationDate = DateTime.Now, CreatedBy = 1 },
        CoursePlanMedias = [new CoursePlanMedia { CourseMediaCode = 1 }, new CoursePlanMedia { CourseMediaCode = 99 }],
        CoursePlanOutLines = [new CoursePlanOutLine { CoursePlanOutLineCode = root, ParentCode = Guid.Empty, Name = "Basics" }, new CoursePlanOutLine { CoursePlanOutLineCode = Guid.NewGuid(), ParentCode = root, Name = "Fire exits" }],
        CoursePlanSections = [new CoursePlanSection { SectionCode = 5 }],
        CoursePlanLevels = [new CoursePlanLevel { LevelCode = 2 }]
    };
    repo.Add(plan);
    // The writes are committed by this save, the same way the tests' Use helper saves after each
    // call.
    context.SaveChanges();
    Console.WriteLine($"Add: plan {plan.CoursePlanCode}, number {plan.CoursePlanNumber}, media {plan.CoursePlanMedias.Count}, outlines {plan.CoursePlanOutLines.Count}");

    // Course loads lazily through the proxy on first access.
    Console.WriteLine($"GetById: course {repo.GetById(plan.CoursePlanCode).Course!.Name}");
    // A null course code applies no filter, so both counts match.
    Console.WriteLine($"GetAll: {repo.GetAll().Count()}, GetByCourseCode(null): {repo.GetByCourseCode(null).Count()}");
    Console.WriteLine($"GetPagedSearch: {repo.GetPagedSearch(new SearchCoursePlanDto { Status = 1 }).TotalCount}, quick \"Health\": {repo.GetPagedSearch(new SearchCoursePlanDto { IsQuickSearch = true, SrchQuickSearch = "Health" }).TotalCount}");
    Console.WriteLine($"GetAllSearch for manager 100: {repo.GetAllSearch(new SearchCoursePlanDto { ManagerUserCode = 100 }).Count}");
    Console.WriteLine($"Registration for employee 10: {repo.GetPagedSearch(new SearchCoursePlanRegistrationDto { EmployeeCode = 10 }).TotalCount}");
    Console.WriteLine($"Employees targeted: {string.Join(", ", repo.GetEmployeesCodeByPositionsAndLevelsAndSections(plan.CoursePlanCode).Select(p => p.Name))}");
    // The file check ignores case, so this differently cased name still matches Handbook.pdf.
    Console.WriteLine($"Next number: {repo.GetNextCoursePlanNumber()}, \"handbook.PDF\" used: {repo.CheckCourseMediaFileExistsInCoursePlanMedias("handbook.PDF")}");

    // The stored root's parent is null rather than Guid.Empty, which is how this finds it.
    var outline = plan.CoursePlanOutLines.First(p => p.ParentCode == null);
    // A separate instance carries the edit; per the Edit tests, creation audit and media stay, the
    // child outline and sections left out are dropped, and positions take the list sent.
    repo.Edit(new CoursePlan
    {
        CoursePlanCode = plan.CoursePlanCode,
        CoursePlanNumber = plan.CoursePlanNumber,
        CourseCode = 1,
        FromDate = plan.FromDate,
        ToDate = plan.ToDate.AddDays(1),
        Status = 1,
        Audit = new CreateModify { ModificationDate = DateTime.Now, ModifiedBy = 2 },
        CoursePlanOutLines = [new CoursePlanOutLine { CoursePlanOutLineCode = outline.CoursePlanOutLineCode, CoursePlanCode = plan.CoursePlanCode, Name = "Basics, revised" }],
        CoursePlanPositions = [new CoursePlanPosition { CoursePlanCode = plan.CoursePlanCode, PositionCode = 7 }]
    });
    context.SaveChanges();
    Console.WriteLine($"Edit: to {plan.ToDate:d}, outlines {plan.CoursePlanOutLines.Count}, positions {plan.CoursePlanPositions.Count}, sections {plan.CoursePlanSections.Count}, media {plan.CoursePlanMedias.Count}");

    // Only the status and modification audit are expected to change; dates and creation audit stay
    // as stored.
    repo.ChangeCoursePlanStatus(new CoursePlan { CoursePlanCode = plan.CoursePlanCode, Status = 2, Audit = new CreateModify { ModificationDate = DateTime.Now, ModifiedBy = 3 } });
    context.SaveChanges();
    Console.WriteLine($"ChangeCoursePlanStatus: status {plan.Status}, modified by {plan.Audit.ModifiedBy}, created by {plan.Audit.CreatedBy}");

    // The tests expect every child row to go with the plan.
    repo.Remove(plan);
    context.SaveChanges();
    Console.WriteLine($"Remove: plans {repo.GetAll().Count()}, media rows {context.CoursePlanMedias.Count()}, outline rows {context.CoursePlanOutLines.Count()}");
}
