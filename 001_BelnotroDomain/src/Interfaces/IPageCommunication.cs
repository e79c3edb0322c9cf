/*
 * Declares calls to attach resources to a page and to remove a page.
 */
using System.Collections.Generic;

namespace Belnotro.Domain.Interfaces
{
    public interface IPageCommunication
    {
        void AddPageResources(IMeasure page, IEnumerable<IResource> pageResources);

        void RemovePage(IMeasure page);
    }
}
