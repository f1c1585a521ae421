/*
 * Searches a remote product API for parts and reports what it finds through the base supplier
 * search handler. Each search gets product lists from the API and wraps every product in a
 * ZENVAROSourceRelationship via RequestResultToItemsList. LoadFullItemsInfo then enriches those
 * items with batch parameter and price/stock calls before each item is reported against the
 * caller's handle. Keyword search maps the requested record window onto the API's fixed 20-item
 * pages and slices one page. The stored preferences supply the key, country, language and currency
 * for every call, and each method builds its own ZENVAROApi.
 */
using Melnotro.DXP.Common.Collections;
using Melnotro.DXP.Client.DataCollection.SupplierSource;
using SDKSupplier.ZENVARO.TMEAPI;
using SDKSupplier.ZENVARO.TMEAPI.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using DXP = Melnotro.DXP.Common.Collections;
using EDP = Melnotro.Electrical.DataPort.DataObjects;
using PSK = Melnotro.PSK.DataObjects;
using SCH = Melnotro.DXP.Client.DataCollection.SupplierSource;
using System.Net;

namespace SDKSupplier.ZENVARO
{
  /// <summary>
  /// Filter flags read from the search filter set; keyword search consults only InStock.
  /// </summary>
  enum FilterOptions
  {
    InStock,   //Only in-stock components will be displayed.
    Rohs,      //Only RoHS components will be displayed.
    LeadFree,  //Only lead-free components will displayed.
  }

  public class ZENVAROSupplierSearchHandler : SCH.SupplierSearchHandler
	{
		/// <summary>
		/// Fixed page size of the API, used to turn a start record into a page number and an
		/// in-page offset.
		/// </summary>
		private const int SupplierResultCount = 20;
    private readonly ZENVAROPreferences preferences;
    private string sourceName;
		public ZENVAROSupplierSearchHandler (string supplierName, ZENVAROPreferences preferences)
		: base(supplierName)
		{
      this.sourceName = supplierName;
      this.preferences = preferences;
		}

    /// <summary>
    /// Looks up the single part number, enriches and reports every match, completes the search as
    /// successful and returns the first match; any exception is reported as a search error and
    /// yields null.
    /// </summary>
    public override ISupplierSourceRelationship SearchBySupplierPartNumber(string argSupplierPartNumber, DXP.ITransportSet argSkipOptions, UInt32 argHandle)
    {
      try
      {
        ZENVAROApi api = new ZENVAROApi();
        List<string> symbolsList = new List<string>() { argSupplierPartNumber } ;
        ProductsResult response = api.GetProducts(preferences.ApiKey, preferences.Country, preferences.Language, symbolsList);
        List<ZENVAROSourceRelationship> srcRel = RequestResultToItemsList(response.Data.ProductList);
        if (srcRel.Count > 0)
        {
          // Enrichment is skipped when nothing matched, so no parameter or price requests are sent
          // with an empty symbol list.
          LoadFullItemsInfo(srcRel);
        }
        foreach (ZENVAROSourceRelationship item in srcRel)
        {
          base.ReportSearchResult(item, argHandle);
        }
        base.ReportSearchCompleted(argHandle, true);
        return srcRel.Count > 0 ? srcRel[0] : null;
      }
      catch (Exception e)
      {
        base.ReportSearchError(e.Message, argHandle);
        return null;
      }
    }

    public override ISupplierSearchResults SearchByManufacturerPartNumber(string argManufacturerPartNumber, UInt32 argHandle)
    {
      // Delegates to keyword search for the first 10 records from record 0, with no filters,
      // category or parametric filters.
      return SearchByKeyword(argManufacturerPartNumber, 10, 0, null, null, null, argHandle);
    }

    public override ISupplierSearchResults SearchByKeyword(string argKeywords, Int32 argRecordCount, 
      Int32 argStartRecord, ITransportSet argSearchFilters, object argCategory, object argParametricFilters, UInt32 argHandle)
    {
      try
      {
        //Start stopwatch
        uint startTicks = (uint)Environment.TickCount;

        //API
        ZENVAROApi api = new ZENVAROApi();

        //Page number to load
        int pageNumber = (argStartRecord / SupplierResultCount) + 1;

        //Additional filters
        bool onlyInStock = false;
        HashSet<FilterOptions> filters = DXP.SetHelper<FilterOptions>.GetEnumSet(argSearchFilters, SetKind.HashSet);
        if (filters.Contains(FilterOptions.InStock))
        {
          onlyInStock = true;
        }  

        //Execute operation
        SearchResult response = api.Search(preferences.ApiKey, preferences.Country, preferences.Language, argKeywords, pageNumber, onlyInStock); 
        // A missing response or product list is reported as no result rather than as an error.
        if(response == null || response.Data == null || response.Data.ProductList == null)
        {
          base.ReportNoSearchResult(argHandle);
          return null;
        }

        //ZENVARO api returns SupplierResultCount items on the page but user may request less items. In this case we need to drop results.
        int pageOffset = argStartRecord < SupplierResultCount ? argStartRecord : argStartRecord % SupplierResultCount;
        List<ProductList> searchResList = new List<ProductList>();
        // With offset 5, 10 records asked for and a full page of 20, the end index is 15 and items
        // 5 to 14 are copied; a page of only 3 items gives end 3 and nothing is copied.
        int pageRecordCount = response.Data.ProductList.Count;
        // argRecordCount becomes the end index within the page: the offset plus the count asked for,
        // capped at the number of items actually returned so the loop never indexes past the end.
        argRecordCount = Math.Min(pageOffset + argRecordCount, pageRecordCount);
        // The loop copies from the in-page offset up to that end index; if the offset is not below
        // it (a short page), nothing is copied.
        for (int i = pageOffset; i < argRecordCount; i++)
        {
          searchResList.Add(response.Data.ProductList[i]);
        }

        //Actual results count
        int resultCount = argRecordCount - pageOffset;
        // Clamped because a short page can put the end below the offset, e.g. 3 - 5 = -2.
        resultCount = resultCount < 0 ? 0 : resultCount;

        //Convert SDK source relationships
        List<ZENVAROSourceRelationship> srcRelList =  RequestResultToItemsList(searchResList);

        //Additional info
        SupplierSearchResults searchResult = new SupplierSearchResults();
        SupplierSearchStatistics stats = new SupplierSearchStatistics(base.SupplierName);
        // The record count is the API's total amount, while the search result count is the size of
        // the slice taken from this page.
        stats.SetState_RecordCount(response.Data.Amount);   //For pages history    
        stats.SetState_SearchResultCount(resultCount);      //Actual count

        //Report search stats
        searchResult.SetSearchStatistics(stats);
        // Statistics are reported before any item, together with the start ticks taken at entry.
        base.ReportSearchStatistics(stats, startTicks, argHandle);

        //Report search results
        if (srcRelList.Count > 0)
        {
          // Items are enriched before being added and reported, so every reported item already
          // carries parameters and prices.
          LoadFullItemsInfo(srcRelList);
          foreach (ZENVAROSourceRelationship item in srcRelList)
          {
            searchResult.Add(item);
            base.ReportSearchResult(item, argHandle);
          }
        }

        base.ReportEndSearchByKeyWord(argHandle);
        return searchResult;
      }
      catch(WebException e)
      {
        // An HTTP error status from the server is treated as no results; other web failures are
        // rethrown out of the method, bypassing the general catch below.
        if(e.Status == WebExceptionStatus.ProtocolError)
        {
          base.ReportNoSearchResult(argHandle);
          return null;
        }
        else
        {
          throw;
        }
      }
      catch (Exception e)
      {
        base.ReportSearchError(e.Message, argHandle);
        return null;
      }
    }

    /// <summary>
    /// Category parameters are not provided by this supplier.
    /// </summary>
    public override ISupplierCategoryParameters GetCategoryParameters(ISupplierCategory argCategory, UInt32 argHandle)
    {
      return null;
    }

    /// <summary>
    /// Makes one parameters request and one prices/stocks request covering all part numbers, then
    /// hands both whole responses to every item.
    /// </summary>
    public void LoadFullItemsInfo(List<ZENVAROSourceRelationship> list)
    {
      List<string> symbolsList = (from x in list select x.SupplierPartNumber).ToList<string>();
      ZENVAROApi api = new ZENVAROApi();
      ParametersResult paramsResponse = api.GetParameters(preferences.ApiKey, preferences.Country, preferences.Language, symbolsList);
      PricesAndStocksResult pricesAndStocksResult = api.GetPricesAndStocks(preferences.ApiKey, preferences.Country, preferences.Language, preferences.Currency, symbolsList);
      foreach (ZENVAROSourceRelationship item in list)
      {
        item.SetParameters(paramsResponse);
        item.SetPricesAndQuantity(pricesAndStocksResult);
      }      
    }

    public List<ZENVAROSourceRelationship> RequestResultToItemsList(List<ProductList> productList)
    {
      // Builds one relationship per product, keeping the input order.
      return (from item in productList select new ZENVAROSourceRelationship(item)).ToList<ZENVAROSourceRelationship>();
    }
  }
}
