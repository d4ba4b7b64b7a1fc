using System.Collections.Generic;

/// <summary>
/// Paging over a list shown a page at a time.
/// </summary>
public interface IPageControl<T>
{
    int currentPage { get; }

    void GoToNextPage(IList<T> items);

    void GoToPreviousPage();

    int GetElementsPerPage();

    int GetPageStartElement(int page);

    int GetMaxPages(IList<T> items);
}
