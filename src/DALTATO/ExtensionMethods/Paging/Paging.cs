/*
 * Offset paging over a query: TotalCount counts the whole source and Items takes one page, as two
 * separate queries. Pages start at 1, so page 3 of size 10 skips 20 rows and takes 10.
 */
namespace DALTATO.ExtensionMethods.Paging
{
    public class PagingRequest
    {
        /// <summary>
        /// Starts at 1.
        /// </summary>
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
    }

    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = [];
        public int TotalCount { get; set; }
    }

    public static class PagingExtensions
    {
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> source, PagingRequest pagingRequest)
        {
            return new PagingResult<T>
            {
                TotalCount = source.Count(),
                Items = source.Skip((pagingRequest.PageNumber - 1) * pagingRequest.PageSize).Take(pagingRequest.PageSize).ToList()
            };
        }
    }
}
