/*
 * Stages course plans and their child rows on the shared Entity Framework context, and runs the
 * searches that list them. Add, Edit, Remove and ChangeCoursePlanStatus only change tracked state;
 * nothing here calls SaveChanges, so the caller must save the context afterwards. Outline nodes
 * get new Guid codes, and their parent links are rewritten to match. GetSearch builds an
 * unexecuted query that the paged and full searches share. Which employees a plan reaches is
 * worked out by GetEmployeesCodeByPositionsAndLevelsAndSections, which joins EF queries with
 * Dapper reads of active HR statuses.
 */
using Microsoft.EntityFrameworkCore;
using Dapper;
using SharedKernel.Global.Entities;
using DAL.Training.ApplicationContext;
using DAL.Training.Entities;
using DAL.Training.IRepositories;
using DAL.Training.Model;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System.Data;
using System.Data.SqlClient;

namespace DAL.Training.Repositories
{
    public partial class CoursePlanRepo : ICoursePlanRepo<CoursePlan>
    {
        #region Setup/Teardown

        /// <summary>
        /// The repository owns this context from construction. Dispose disposes it and sets the
        /// field to null, so any later call hits a null field.
        /// </summary>
        private TrainingContext _context;
        public CoursePlanRepo(TrainingContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path releases the context. The null check makes a second Dispose do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            if (_context == null)
            {
                return;
            }
            _context.Dispose();
            _context = null;
        }
        #endregion

        /// <summary>
        /// Stages a new plan and all its child collections for insertion. Media and outline nodes
        /// are reshaped before being added, and the other collections are added as given.
        /// </summary>
        public void Add(CoursePlan entity)
        {
            if (entity.CoursePlanMedias?.Any() == true)
            {
                // Incoming media are used only for their CourseMediaCode. Codes with no
                // CourseMedia row are dropped silently, and each matched media appears once even
                // if its code was sent twice.
                List<CourseMedia> courseMedias = _context.CourseMedias.Where(x => entity.CoursePlanMedias.Select(p => p.CourseMediaCode).Contains(x.CourseMediaCode)).ToList();

                entity.CoursePlanMedias = courseMedias.Select(x => x.ConvertToCoursePlanMedia(entity.Audit, entity.CoursePlanCode)).ToList();
                _context.CoursePlanMedias.AddRange(entity.CoursePlanMedias);
            }

            _context.CoursePlans.Add(entity);

            // Each outline node gets a new Guid. Before a node's code changes, every node whose
            // ParentCode held the old code is repointed to the new one, so the tree shape
            // survives. Example: A has code g1 and B has ParentCode g1; visiting A sets
            // B.ParentCode to n1 and then A's code to n1.
            if (entity.CoursePlanOutLines?.Any() == true)
            {
                ///new Code
                entity.CoursePlanOutLines.ToList().ForEach(p =>
                {
                    Guid NewCode = Guid.NewGuid();
                    entity.CoursePlanOutLines.Where(x => x.ParentCode == p.CoursePlanOutLineCode).ToList().ForEach(x => x.ParentCode = NewCode);

                    p.CoursePlanOutLineCode = NewCode;
                });
                // Guid.Empty marks a root node. It runs after renumbering, so root nodes end with
                // a null parent rather than an empty Guid.
                entity.CoursePlanOutLines.Where(p => p.ParentCode == Guid.Empty).ToList().ForEach(p => p.ParentCode = null);
                // Each node gets its own new CreateModify, passed through FillAuditProperty
                // together with the plan's audit, so outline nodes never share one audit instance.
                entity.CoursePlanOutLines.ToList().ForEach(p => p.Audit = CreateModify.FillAuditProperty(entity.Audit, new CreateModify()));

                _context.CoursePlanOutLines.AddRange(entity.CoursePlanOutLines);
            }

            // Sections, positions, levels and employees are added exactly as supplied, with no
            // lookup or renumbering.
            if (entity.CoursePlanSections?.Any() == true)
            {
                _context.CoursePlanSections.AddRange(entity.CoursePlanSections);
            }
            if (entity.CoursePlanPositions?.Any() == true)
            {
                _context.CoursePlanPositions.AddRange(entity.CoursePlanPositions);
            }
            if (entity.CoursePlanLevels?.Any() == true)
            {
                _context.CoursePlanLevels.AddRange(entity.CoursePlanLevels);
            }

            if (entity.CoursePlanEmployees?.Any() == true)
            {
                _context.CoursePlanEmployees.AddRange(entity.CoursePlanEmployees);
            }
        }

        /// <summary>
        /// Loads the stored plan, copies the incoming scalar values onto it, and keeps its original
        /// creation data. Outline nodes are then compared by code, while media (when sent),
        /// positions, sections, levels and employees are replaced by remove-then-add.
        /// </summary>
        public void Edit(CoursePlan entity)
        {
            CoursePlan dbCoursePlan = _context.CoursePlans.SingleOrDefault(c => c.CoursePlanCode == entity.CoursePlanCode);
            // The audit reference is loaded explicitly because its creation fields are read on the
            // next lines.
            _context.Entry<CoursePlan>(dbCoursePlan).Reference<CreateModify>(p => p.Audit).Load();
            // Creation date and creator are copied into the incoming audit before SetValues, so
            // the overwrite below leaves them as stored.
            entity.Audit.CreationDate = dbCoursePlan.Audit.CreationDate;
            entity.Audit.CreatedBy = dbCoursePlan.Audit.CreatedBy;


            // SetValues copies scalar properties only; child collections are reconciled by the
            // steps below.
            _context.Entry(dbCoursePlan).CurrentValues.SetValues(entity);
            _context.Entry(dbCoursePlan.Audit).CurrentValues.SetValues(entity.Audit);

            // Roots are set to null before the comparison, so matched nodes copy null, not
            // Guid.Empty, into the tracked rows.
            entity.CoursePlanOutLines.Where(p => p.ParentCode == Guid.Empty).ToList().ForEach(p => p.ParentCode = null);
            // Nodes are compared by code. Example: stored {g1, g2} and incoming {g2, g3} remove
            // g1, add g3, and copy g2's incoming values onto its tracked row.
            var removedCoursePlanOutLines = dbCoursePlan.CoursePlanOutLines.Where(p => !entity.CoursePlanOutLines.Select(x => x.CoursePlanOutLineCode).Contains(p.CoursePlanOutLineCode)).ToList();
            var addedCoursePlanOutLines = entity.CoursePlanOutLines.Where(p => !dbCoursePlan.CoursePlanOutLines.Select(x => x.CoursePlanOutLineCode).Contains(p.CoursePlanOutLineCode)).ToList();
            entity.CoursePlanOutLines.Join(dbCoursePlan.CoursePlanOutLines, e => e.CoursePlanOutLineCode, dbE => dbE.CoursePlanOutLineCode, (e, dbE) => e).ToList().ForEach(e =>
            {
                _context.Entry(dbCoursePlan.CoursePlanOutLines.SingleOrDefault(x => x.CoursePlanOutLineCode == e.CoursePlanOutLineCode)).CurrentValues.SetValues(e);
            });

            if (addedCoursePlanOutLines?.Any() == true)
            {
                ///new Code
                addedCoursePlanOutLines.ToList().ForEach(p =>
                {
                    // New nodes are renumbered as in Add, but parent links are rewritten across
                    // both added and stored nodes. A stored node that pointed at a new node's
                    // incoming code is therefore repointed on its tracked row.
                    Guid NewCode = Guid.NewGuid();
                    addedCoursePlanOutLines.Concat(dbCoursePlan.CoursePlanOutLines).Where(x => x.ParentCode == p.CoursePlanOutLineCode).ToList().ForEach(x => x.ParentCode = NewCode);

                    p.CoursePlanOutLineCode = NewCode;
                });
                addedCoursePlanOutLines.Where(p => p.ParentCode == Guid.Empty).ToList().ForEach(p => p.ParentCode = null);

                _context.CoursePlanOutLines.AddRange(addedCoursePlanOutLines);
            }

            // The removal is staged after the additions; both take effect when the context is
            // saved.
            _context.CoursePlanOutLines.RemoveRange(removedCoursePlanOutLines);

            // Media are replaced only when the request carries some, so a null or empty list keeps
            // the stored media. The four collections below are always cleared and refilled, so an
            // empty list there removes them all.
            if (entity.CoursePlanMedias?.Any() == true)
            {
                List<CourseMedia> courseMedias = _context.CourseMedias.Where(x => entity.CoursePlanMedias.Select(p => p.CourseMediaCode).Contains(x.CourseMediaCode)).ToList();

                entity.CoursePlanMedias = courseMedias.Select(x => x.ConvertToCoursePlanMedia(entity.Audit, entity.CoursePlanCode)).ToList();

                _context.CoursePlanMedias.RemoveRange(dbCoursePlan.CoursePlanMedias);
                _context.CoursePlanMedias.AddRange(entity.CoursePlanMedias);
            }


            _context.CoursePlanPositions.RemoveRange(dbCoursePlan.CoursePlanPositions);
            _context.CoursePlanPositions.AddRange(entity.CoursePlanPositions);

            _context.CoursePlanSections.RemoveRange(dbCoursePlan.CoursePlanSections);
            _context.CoursePlanSections.AddRange(entity.CoursePlanSections);

            _context.CoursePlanLevels.RemoveRange(dbCoursePlan.CoursePlanLevels);
            _context.CoursePlanLevels.AddRange(entity.CoursePlanLevels);

            _context.CoursePlanEmployees.RemoveRange(dbCoursePlan.CoursePlanEmployees);
            _context.CoursePlanEmployees.AddRange(entity.CoursePlanEmployees);
        }

        /// <summary>
        /// Loads every plan into memory, with no filter.
        /// </summary>
        public IEnumerable<CoursePlan> GetAll()
        {
            return _context.CoursePlans.ToList();
        }

        /// <summary>
        /// The HasValue flag is passed as WhereIf's condition, so a null courseCode leaves the
        /// course filter out.
        /// </summary>
        public IEnumerable<CoursePlan> GetByCourseCode(int? courseCode)
        {
            return _context.CoursePlans.WhereIf(courseCode.HasValue, p => p.CourseCode == courseCode).ToList();
        }

        /// <summary>
        /// Returns an unexecuted query, which callers either page on the server or materialise. The
        /// full search combines every supplied criterion with AND. The quick search keeps a plan if
        /// the text occurs in any of the listed course, category or trainer fields. A quick search
        /// with empty text applies no filter at all. The date checks require the plan to fall
        /// inside the range: with a range of days 1 to 31, a plan on days 5 to 10 is kept, and one
        /// from day 25 into the next month is dropped.
        /// </summary>
        IQueryable<CoursePlan> GetSearch(SearchCoursePlanDto search)
        {
            var result = _context.CoursePlans.AsQueryable();

            if (!search.IsQuickSearch)
            {
                result = result.WhereIf(search.CourseCode.HasValue, p => p.CourseCode == search.CourseCode)
                .WhereIf(search.FromDate.HasValue, p => p.FromDate >= search.FromDate)
                .WhereIf(search.ToDate.HasValue, p => p.ToDate <= search.ToDate)
                .WhereIf(search.ExternalTrainerCode.HasValue, p => p.ExternalTrainerCode == search.ExternalTrainerCode)
                .WhereIf(search.InternalTrainerCode.HasValue, p => p.InternalTrainerCode == search.InternalTrainerCode)
                .WhereIf(search.Status.HasValue, p => p.Status == search.Status)
                .WhereIf(search.IsHasDegrees.HasValue, p => p.IsHasDegrees == search.IsHasDegrees);
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                result = result.Where(p => 
                                    p.Course.CourseCategory.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                    p.Course.CourseCategory.Name.Contains(search.SrchQuickSearch) ||
                                    p.Course.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                    p.Course.Name.Contains(search.SrchQuickSearch) ||
                                    
                                    p.Course.CourseDescription.Contains(search.SrchQuickSearch) ||
                                    p.Course.CourseRequirments.Contains(search.SrchQuickSearch) ||
                                    p.Course.CourseInfo.Contains(search.SrchQuickSearch) ||
                                    p.Course.CourseContents.Contains(search.SrchQuickSearch) ||

                                    p.InternalTrainer.Name.Contains(search.SrchQuickSearch) ||
                                    p.InternalTrainer.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                    p.ExternalTrainer.Name.Contains(search.SrchQuickSearch) ||
                                    p.ExternalTrainer.Arabic_Name.Contains(search.SrchQuickSearch));
            }

            return result;
        }

        /// <summary>
        /// The shared query goes to ToPagingResult together with the request's paging settings.
        /// </summary>
        public PagingResult<CoursePlan> GetPagedSearch(SearchCoursePlanDto search)
        {
            var result = GetSearch(search);

            return result.ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Materialises every match. When a manager is given, it keeps only the plans that reach at
        /// least one employee linked to that manager's user. The three lists split on
        /// IsForAllCompany and IsDependOnEmployee, so the result is ordered company-wide plans
        /// first, then plans with explicit employees, then targeted plans.
        /// </summary>
        public IList<CoursePlan> GetAllSearch(SearchCoursePlanDto search)
        {
            var result = GetSearch(search).ToList();

            if (search.ManagerUserCode.HasValue)
            {
                var forAllCompanyList = result.Where(p => p.IsForAllCompany).ToList();
                var employeeCodesOfManagerList = GetEmployeeCodesByManagerUserCode(search.ManagerUserCode!.Value);

                // Company-wide plans come in once, through the first list only.
                var forEmployeeList = result.Where(p => !p.IsForAllCompany && p.IsDependOnEmployee && p.CoursePlanEmployees.Select(x => x.EmployeeCode).Intersect(employeeCodesOfManagerList).Any()).ToList();
                // For each targeted plan this runs a separate employee query plus a status query,
                // so the cost grows with the number of plans returned.
                var notForEmployeeList = result.Where(p => !p.IsForAllCompany && !p.IsDependOnEmployee && GetEmployeesCodeByPositionsAndLevelsAndSections(p.CoursePlanSections.Select(x => x.SectionCode).ToList(), p.CoursePlanPositions.Select(x => x.PositionCode).ToList(), p.CoursePlanLevels.Select(x => x.LevelCode).ToList()).ToList().Intersect(employeeCodesOfManagerList).Any()).ToList();

                var all = new List<CoursePlan>();
                all.AddRange(forAllCompanyList);
                all.AddRange(forEmployeeList);
                all.AddRange(notForEmployeeList);
                
                return all;
            }

            return result;
        }

        /// <summary>
        /// Both sides are lowered, so the file name matches without regard to case. The check
        /// covers the media of every plan, not of one plan.
        /// </summary>
        public bool CheckCourseMediaFileExistsInCoursePlanMedias(string fileName)
        {
            return _context.CoursePlanMedias.Any(x => x.FileName.ToLower() == fileName.ToLower());
        }

        /// <summary>
        /// The next number is the current maximum plus one, or 1 when no plans exist. Example:
        /// existing numbers 3 and 7 give 8; gaps are not reused.
        /// </summary>
        public int GetNextCoursePlanNumber()
        {
            var lastNumber = (_context.CoursePlans.Any()) ? _context.CoursePlans.Max(x => x.CoursePlanNumber) : 0;
            return lastNumber + 1;
        }

        /// <summary>
        /// Returns null when no plan has this code.
        /// </summary>
        public CoursePlan GetById(int id)
        {
            return _context.CoursePlans
                .FirstOrDefault(x => x.CoursePlanCode == id);
        }

        /// <summary>
        /// Removes only the children held in the entity's loaded collections, sessions included,
        /// and then the plan itself.
        /// </summary>
        public void Remove(CoursePlan entity)
        {
            _context.CoursePlanMedias.RemoveRange(entity.CoursePlanMedias);
            _context.CoursePlanOutLines.RemoveRange(entity.CoursePlanOutLines);
            _context.CoursePlanSections.RemoveRange(entity.CoursePlanSections);
            _context.CoursePlanPositions.RemoveRange(entity.CoursePlanPositions);
            _context.CoursePlanLevels.RemoveRange(entity.CoursePlanLevels);
            _context.CoursePlanEmployees.RemoveRange(entity.CoursePlanEmployees);
            _context.CoursePlanSessions.RemoveRange(entity.CoursePlanSessions);
            _context.CoursePlans.Remove(entity);
        }

        /// <summary>
        /// Changes only Status and the audit fields, keeping the creation data as Edit does. All
        /// other values sent in the entity are ignored.
        /// </summary>
        public void ChangeCoursePlanStatus(CoursePlan entity)
        {
            CoursePlan dbCoursePlan = _context.CoursePlans.FirstOrDefault(x => x.CoursePlanCode == entity.CoursePlanCode);
            _context.Entry<CoursePlan>(dbCoursePlan).Reference<CreateModify>(p => p.Audit).Load();
            entity.Audit.CreationDate = dbCoursePlan.Audit.CreationDate;
            entity.Audit.CreatedBy = dbCoursePlan.Audit.CreatedBy;

            _context.Entry(dbCoursePlan.Audit).CurrentValues.SetValues(entity.Audit);
            dbCoursePlan.Status = entity.Status;

            // Marking only Status as modified limits the plan's update to that column.
            _context.CoursePlans.Attach(dbCoursePlan);
            _context.Entry(dbCoursePlan).Property(x => x.Status).IsModified = true;
        }

        /// <summary>
        /// Each non-empty list of sections, positions or levels narrows the employees, and an empty
        /// list adds no restriction. An unknown plan code makes coursePlan null, which turns every
        /// WhereIf off and returns all active employees. When CountryCode equals "EG", an employee
        /// counts as active if Active is 1. Otherwise its HRStatusCode must be among the HRActive=1
        /// codes read through Dapper on a new connection built from the context's connection
        /// string.
        /// </summary>
        public List<Employee> GetEmployeesCodeByPositionsAndLevelsAndSections(int coursePlanCode)
        {
            CoursePlan? coursePlan = GetById(coursePlanCode);

            List<int> statusList = [];
            using (IDbConnection dbConnection = new SqlConnection(_context.Database.GetConnectionString()))
            {
                statusList = dbConnection.Query<int>($"SELECT HRStatusCode from HRStatus where HRActive=1").ToList();
            }

            return _context.Employees
                        .WhereIf(coursePlan?.CoursePlanSections?.Any() == true, p => coursePlan!.CoursePlanSections!.Select(x => x.SectionCode).Contains(p.SectionCode))
                        .WhereIf(coursePlan?.CoursePlanPositions?.Any() == true, p => coursePlan!.CoursePlanPositions!.Select(x => x.PositionCode).Contains(p.PositionCode))
                        .WhereIf(coursePlan?.CoursePlanLevels?.Any() == true, p => coursePlan!.CoursePlanLevels!.Select(x => x.LevelCode).Contains((byte)p.LevelCode))
                        .Where(p =>
                                 (AppConfiguration.CountryCode == "EG") ? p.Active == 1 : statusList.Contains(p.HRStatusCode!.Value))
                        .ToList();
        }

        /// <summary>
        /// The codes of the employees that the given sections, positions and levels cover, by the
        /// rules of the plan-code overload.
        /// </summary>
        public List<int> GetEmployeesCodeByPositionsAndLevelsAndSections(List<int> sectionCodes, List<int> positionCodes, List<byte> levelCodes)
        {
            List<int> statusList = [];
            using (IDbConnection dbConnection = new SqlConnection(_context.Database.GetConnectionString()))
            {
                statusList = dbConnection.Query<int>($"SELECT HRStatusCode from HRStatus where HRActive=1").ToList();
            }

            // Applies the same criteria as the overload to the lists given, and returns only
            // employee codes, for the in-memory reach checks.
            return _context.Employees
                        .WhereIf(sectionCodes.Any(), p => sectionCodes.Contains(p.SectionCode))
                        .WhereIf(positionCodes.Any(), p => positionCodes.Contains(p.PositionCode))
                        .WhereIf(levelCodes.Any(), p => levelCodes.Contains((byte)p.LevelCode))
                        .Where(p =>
                                 (AppConfiguration.CountryCode == "EG") ? p.Active == 1 : statusList.Contains(p.HRStatusCode!.Value))
                        .Select(p => p.EmployeeCode)
                        .ToList();
        }


        /// <summary>
        /// Searches for plans open to registration: only plans with Status 1, with every supplied
        /// filter combined by AND. When IsHasFees is given, it must agree with whether Fees has a
        /// value. After ToList, the employee filter runs in memory: the employee sees company-wide
        /// plans, plans that list them, and targeted plans whose criteria cover them.
        /// </summary>
        public PagingResult<CoursePlan> GetPagedSearch(SearchCoursePlanRegistrationDto search)
        {
            var result = _context.CoursePlans.AsQueryable().Where(p => p.Status == 1)
                                        .WhereIf(search.CourseCategoryCode.HasValue, p => p.Course.CourseCategoryCode == search.CourseCategoryCode)
                                        .WhereIf(search.IsHasFees.HasValue, p => p.Fees.HasValue == search.IsHasFees)
                                        .WhereIf(search.CourseCode.HasValue, p => p.CourseCode == search.CourseCode)
                                        .WhereIf(search.FromDate.HasValue, p => p.FromDate >= search.FromDate)
                                        .WhereIf(search.ToDate.HasValue, p => p.ToDate <= search.ToDate)
                                        .WhereIf(search.CoursePlanCode.HasValue, p => p.CoursePlanCode == search.CoursePlanCode)
                                        .WhereIf(search.InternalTrainerCode.HasValue, p => p.InternalTrainerCode == search.InternalTrainerCode)
                                        .WhereIf(search.ExternalTrainerCode.HasValue, p => p.ExternalTrainerCode == search.ExternalTrainerCode)
                                        .WhereIf(search.CourseLevel.HasValue, p => p.Course.CourseLevel == search.CourseLevel)
                                        .WhereIf(search.LanguageCode.HasValue, p => p.LanguageCode == search.LanguageCode)
                                        .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                                                            p => p.Course.CourseCategory.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                                                p.Course.CourseCategory.Name.Contains(search.SrchQuickSearch) ||
                                                                p.Course.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                                                p.Course.Name.Contains(search.SrchQuickSearch) ||
                                                                p.Course.CourseDescription.Contains(search.SrchQuickSearch) ||
                                                                p.Course.CourseRequirments.Contains(search.SrchQuickSearch) ||
                                                                p.Course.CourseInfo.Contains(search.SrchQuickSearch) ||
                                                                p.Course.CourseContents.Contains(search.SrchQuickSearch) ||
                                                                p.InternalTrainer.Name.Contains(search.SrchQuickSearch) ||
                                                                p.InternalTrainer.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                                                p.ExternalTrainer.Name.Contains(search.SrchQuickSearch) ||
                                                                p.ExternalTrainer.Arabic_Name.Contains(search.SrchQuickSearch))
                                       .ToList()
                                       .WhereIf(search.EmployeeCode.HasValue, p => (!p.IsForAllCompany && p.IsDependOnEmployee && p.CoursePlanEmployees.Any(x => x.EmployeeCode == search.EmployeeCode))
                                                                                || (!p.IsForAllCompany && !p.IsDependOnEmployee && GetEmployeesCodeByPositionsAndLevelsAndSections(p.CoursePlanSections.Select(x => x.SectionCode).ToList(), p.CoursePlanPositions.Select(x => x.PositionCode).ToList(), p.CoursePlanLevels.Select(x => x.LevelCode).ToList()).Contains(search.EmployeeCode!.Value))
                                                                                || p.IsForAllCompany);


            // Sorting by FromDate and paging both happen in memory, after every match has been
            // loaded.
            return result.ToList().AsQueryable().OrderBy(p => p.FromDate).ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Reads the employee codes linked to the manager's security user with a parameterised
        /// query. It uses the branch connection string, not the context's connection.
        /// </summary>
        private static List<int> GetEmployeeCodesByManagerUserCode(int managerUserCode)
        {
            return DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString, "SELECT EmployeeCode FROM SecurityUserEmployee WHERE SecurityUserCode=@ManagerUserCode", new Dictionary<string, object> { { "ManagerUserCode", managerUserCode } }).ToList();
        }
    }
}
