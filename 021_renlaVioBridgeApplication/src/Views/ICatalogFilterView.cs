/*
 * Modal catalog filter dialog. Callers register an Action for filter updates, read the filters as
 * a list and check Result.
 */
using renlaVio.Bridge.Core.Model;
using System;
using System.Collections.Generic;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface ICatalogFilterView : IModalView
    {
        void OnFilterUpdated(Action action);
        List<CatalogFilter> GetFilterCollection();
        void Activate();
        bool Result { get; }
    }
}
