// Stand-in for the host program's (Melnotro Designer) supplier search API: only the members the plug-in calls.
using System;
using System.Collections.Generic;
using Melnotro.DXP.Common.Collections;

namespace Melnotro.DXP.Client.DataCollection.SupplierSource
{
    public interface ISupplierCategory
    {
    }

    public interface ISupplierCategoryParameters
    {
    }

    public interface ISupplierSourceRelationship
    {
        string SupplierName { get; }
        string SupplierSource { get; }
        string SupplierPartNumber { get; }
        string ManufacturerName { get; }
        string ManufacturerPartNumber { get; }
        string Category { get; }
        string ProductPhotoURL { get; }
        List<string> SupportingDocuments { get; }
        List<KeyValuePair<string, string>> Parameters { get; }
        string Currency { get; }
        int QuantityOnHand { get; }
        List<KeyValuePair<string, int>> Availability { get; }
        List<KeyValuePair<int, string>> Pricing { get; }
    }

    public abstract class SupplierSourceRelationship : ISupplierSourceRelationship
    {
        protected SupplierSourceRelationship()
        {
            this.SupportingDocuments = new List<string>();
            this.Parameters = new List<KeyValuePair<string, string>>();
            this.Availability = new List<KeyValuePair<string, int>>();
            this.Pricing = new List<KeyValuePair<int, string>>();
        }

        public abstract string SupplierName { get; }
        public abstract string SupplierSource { get; }
        public string SupplierPartNumber { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string Category { get; set; }
        public string ProductPhotoURL { get; set; }
        public List<string> SupportingDocuments { get; private set; }
        public List<KeyValuePair<string, string>> Parameters { get; private set; }
        public string Currency { get; set; }
        public int QuantityOnHand { get; set; }
        public List<KeyValuePair<string, int>> Availability { get; private set; }
        public List<KeyValuePair<int, string>> Pricing { get; private set; }
    }

    public class SupplierSearchStatistics
    {
        public SupplierSearchStatistics(string supplierName)
        {
            this.SupplierName = supplierName;
        }

        public string SupplierName { get; private set; }
        public int RecordCount { get; private set; }
        public int SearchResultCount { get; private set; }

        public void SetState_RecordCount(int value)
        {
            this.RecordCount = value;
        }

        public void SetState_SearchResultCount(int value)
        {
            this.SearchResultCount = value;
        }
    }

    public interface ISupplierSearchResults
    {
        IList<ISupplierSourceRelationship> Items { get; }
        SupplierSearchStatistics Statistics { get; }
    }

    public class SupplierSearchResults : ISupplierSearchResults
    {
        private readonly List<ISupplierSourceRelationship> items = new List<ISupplierSourceRelationship>();

        public IList<ISupplierSourceRelationship> Items
        {
            get { return this.items; }
        }

        public SupplierSearchStatistics Statistics { get; private set; }

        public void Add(ISupplierSourceRelationship item)
        {
            this.items.Add(item);
        }

        public void SetSearchStatistics(SupplierSearchStatistics statistics)
        {
            this.Statistics = statistics;
        }
    }

    public enum SearchReportKind
    {
        Result,
        Completed,
        Error,
        NoResult,
        Statistics,
        EndSearchByKeyWord
    }

    /// <summary>One report of a search; Data is the result, the statistics or the error message.</summary>
    public class SearchReportEventArgs : EventArgs
    {
        public SearchReportEventArgs(SearchReportKind kind, uint handle, object data)
        {
            this.Kind = kind;
            this.Handle = handle;
            this.Data = data;
        }

        public SearchReportKind Kind { get; private set; }
        public uint Handle { get; private set; }
        public object Data { get; private set; }
    }

    /// <summary>Base of a supplier's search handler; every report goes to the host through SearchReport.</summary>
    public abstract class SupplierSearchHandler
    {
        protected SupplierSearchHandler(string supplierName)
        {
            this.SupplierName = supplierName;
        }

        public event EventHandler<SearchReportEventArgs> SearchReport;

        public string SupplierName { get; private set; }

        public abstract ISupplierSourceRelationship SearchBySupplierPartNumber(string argSupplierPartNumber, ITransportSet argSkipOptions, uint argHandle);

        public abstract ISupplierSearchResults SearchByManufacturerPartNumber(string argManufacturerPartNumber, uint argHandle);

        public abstract ISupplierSearchResults SearchByKeyword(string argKeywords, int argRecordCount, int argStartRecord, ITransportSet argSearchFilters, object argCategory, object argParametricFilters, uint argHandle);

        public abstract ISupplierCategoryParameters GetCategoryParameters(ISupplierCategory argCategory, uint argHandle);

        protected void ReportSearchResult(ISupplierSourceRelationship item, uint handle)
        {
            this.Report(SearchReportKind.Result, handle, item);
        }

        protected void ReportSearchCompleted(uint handle, bool success)
        {
            this.Report(SearchReportKind.Completed, handle, success);
        }

        protected void ReportSearchError(string message, uint handle)
        {
            this.Report(SearchReportKind.Error, handle, message);
        }

        protected void ReportNoSearchResult(uint handle)
        {
            this.Report(SearchReportKind.NoResult, handle, null);
        }

        protected void ReportSearchStatistics(SupplierSearchStatistics statistics, uint startTicks, uint handle)
        {
            this.Report(SearchReportKind.Statistics, handle, statistics);
        }

        protected void ReportEndSearchByKeyWord(uint handle)
        {
            this.Report(SearchReportKind.EndSearchByKeyWord, handle, null);
        }

        private void Report(SearchReportKind kind, uint handle, object data)
        {
            var handler = this.SearchReport;
            if (handler != null)
            {
                handler(this, new SearchReportEventArgs(kind, handle, data));
            }
        }
    }
}
