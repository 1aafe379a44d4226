/*
 * Repository contract over one entity type. In the tests and the example, the caller commits each
 * write with its own SaveChanges. The two paged searches differ only by their search type, and
 * disposing the repository disposes its context.
 */
using DAL.Training.Entities;
using DAL.Training.Model;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Training.IRepositories
{
    public interface ICoursePlanRepo<T> : IDisposable
    {
        void Add(T entity);
        void Edit(T entity);
        void Remove(T entity);
        void ChangeCoursePlanStatus(T entity);
        T GetById(int id);
        IEnumerable<T> GetAll();
        IEnumerable<T> GetByCourseCode(int? courseCode);
        PagingResult<T> GetPagedSearch(SearchCoursePlanDto search);
        IList<T> GetAllSearch(SearchCoursePlanDto search);
        PagingResult<T> GetPagedSearch(SearchCoursePlanRegistrationDto search);
        List<Employee> GetEmployeesCodeByPositionsAndLevelsAndSections(int coursePlanCode);
        int GetNextCoursePlanNumber();
        bool CheckCourseMediaFileExistsInCoursePlanMedias(string fileName);
    }
}
