/*
 * Builds the application's endpoint addresses on demand from StringTable entries. Most properties
 * pass one table entry as a path, and sometimes a second as a suffix, to BuildUrl, which places
 * them around w.i, w.j and fixed table pieces. Others append a further entry to a sibling's
 * result, and a few return a table entry alone. Nothing is cached: every get reads the table and
 * the shared values again, so results follow any later change to them. The nested classes only
 * group related addresses and hold no state beyond the two BasePath fields.
 */
using System;

public static class ApiUrls
{
    //server
    private static string BuildUrl(string path, string suffix)
    {
        // The order is fixed: entry 40525, w.i, entry 40516, path, entry 40518, w.j, then suffix.
        // For example, with path P and suffix S the result is A + w.i + B + P + C + w.j + S, where
        // A, B and C are those three entries. A null path or suffix adds nothing, because C#
        // string concatenation treats null as empty.
        return StringTable.Get(40525) + w.i + StringTable.Get(40516) + path + StringTable.Get(40518) + w.j + suffix;
    }

    private static string BuildUrl(string path)
    {
        // Passes a null suffix, so the result ends right after w.j; text appended to it later
        // gives the same string as passing that text as the suffix.
        return BuildUrl(path, null);
    }

    //no parameter
    public static string LoginUrl { get { return BuildUrl(StringTable.Get(40535)); } }
    /// <summary>
    /// This property and the ones below it call BuildUrl with a single entry and no suffix, so each
    /// result ends with w.j. BaseUrl and HealthCheckUrl are the two exceptions.
    /// </summary>
    public static string LogoutUrl { get { return BuildUrl(StringTable.Get(40489)); } }
    public static string HomeUrl { get { return BuildUrl(StringTable.Get(40496)); } }
    public static string SearchUrl { get { return BuildUrl(StringTable.Get(40449)); } }
    /// <summary>
    /// Skips BuildUrl: w.i sits between two entries of its own, and neither w.j nor any path is
    /// included.
    /// </summary>
    public static string BaseUrl { get { return StringTable.Get(40468) + w.i + StringTable.Get(40687); } }
    /// <summary>
    /// Returns a table entry unchanged, so it depends on neither w.i nor w.j.
    /// </summary>
    public static string HealthCheckUrl { get { return StringTable.Get(40677); } }
    public static string ProfileUrl { get { return BuildUrl(StringTable.Get(40653)); } }
    public static string SettingsUrl { get { return BuildUrl(StringTable.Get(40658)); } }
    public static string CartUrl { get { return BuildUrl(StringTable.Get(40576)); } }
    public static string CheckoutUrl { get { return BuildUrl(StringTable.Get(40810)); } }
    public static string AccountUrl { get { return BuildUrl(StringTable.Get(40779)); } }
    public static string OrdersUrl { get { return BuildUrl(StringTable.Get(40740)); } }
    public static string ContactUrl { get { return BuildUrl(StringTable.Get(40715)); } }
    public static string SupportUrl { get { return BuildUrl(StringTable.Get(40937)); } }

    /// <summary>
    /// Nested classes call ApiUrls.BuildUrl directly; it is private, but nested types may use their
    /// container's private members.
    /// </summary>
    public static class SessionUrls
    {
        //no parameter
        public static string StatusUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40911)); } }
    }

    public static class ListUrls
    {
        //no parameter
        public static string ListIndexUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40879)); } }
        /// <summary>
        /// Extends ListIndexUrl after its trailing w.j. The result equals BuildUrl(entry 40879,
        /// entry 40884).
        /// </summary>
        public static string ListExportUrl { get { return ListIndexUrl + StringTable.Get(40884); } }
    }

    public static class WriteUrls
    {
        //no parameter
        public static string CreateUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40835)); } }
        /// <summary>
        /// nj.b is read on every get and placed after entry 40048 in the suffix, so this address
        /// tracks nj.b's current value.
        /// </summary>
        public static string UpdateUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40045), StringTable.Get(40048) + nj.b); } }
    }

    public static class SignedUrls
    {
        //with parameter
        public static string BuildSignedQuery(string path, string key)
        {
            // The caller's path and key go into the suffix, not into BuildUrl's path slot. The
            // path slot gets the fixed entry 40009. The format string receives path, key and w.o's
            // ToBinary value as arguments 0, 1 and 2, and w.o is read on each call.
            return ApiUrls.BuildUrl(StringTable.Get(40009), String.Format(StringTable.Get(39983), path, key, w.o.ToBinary()));
        }

        public static string BuildKeyedPath(string path, string key)
        {
            // The suffix is entry 39953, path, entry 40174 and key, concatenated in that order. A
            // null path or key contributes nothing instead of throwing.
            return ApiUrls.BuildUrl(StringTable.Get(39985), StringTable.Get(39953) + path + StringTable.Get(40174) + key);
        }

        public static string BuildIdPath(string path)
        {
            // Only the path argument varies. With a null path the suffix is entry 40181 alone.
            return ApiUrls.BuildUrl(StringTable.Get(40167), StringTable.Get(40181) + path);
        }

        //no parameter
        public static string DeleteUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40177)); } }
        /// <summary>
        /// Like DeleteUrl, ExportUrl takes no suffix and ends at w.j.
        /// </summary>
        public static string ExportUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40134)); } }
    }

    public static class ReportUrls
    {
        //no parameter
        public static string IndexUrl { get { return StringTable.Get(40150); } }
        public static string ShowUrl { get { return StringTable.Get(40314); } }
        public static string EditUrl { get { return StringTable.Get(40278); } }
        public static string RemoveUrl { get { return StringTable.Get(40202); } }
        public static string ArchiveUrl { get { return StringTable.Get(40367); } }

        public static class ReportExportUrls
        {
            //no parameter
            public static string ReportCsvUrl { get { return ApiUrls.BuildUrl(StringTable.Get(40346)); } }
            /// <summary>
            /// This is a plain table entry, while ReportCsvUrl beside it goes through BuildUrl.
            /// </summary>
            public static string ReportDefaultPath { get { return StringTable.Get(37449); } }
        }
    }

    public static class ItemUrls
    {
        //no parameter
        public static string ItemsUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37418)); } }
        /// <summary>
        /// Passes a suffix, so the result continues past w.j with entry 37399.
        /// </summary>
        public static string ItemsPath { get { return ApiUrls.BuildUrl(StringTable.Get(37426), StringTable.Get(37399)); } }

        public static class ItemActionUrls
        {
            //no parameter
            public static string ItemDetailUrl { get { return ApiUrls.ItemUrls.ItemsUrl + StringTable.Get(37600); } }
            public static string ItemCreateUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37577)); } }
            public static string ItemUpdateUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37586)); } }
            public static string ItemDeleteUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37553)); } }
            public static string ItemCopyUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37524)); } }
            public static string ItemExportUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37745)); } }
            public static string ItemImportUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37718)); } }
            public static string ItemSearchUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37645)); } }
            public static string ItemTagUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37867)); } }
            public static string ItemNoteUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37851)); } }
        }
    }

    public static class ProductUrls
    {
        //no parameter
        public static string ProductListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37809), StringTable.Get(36973)); } }
        public static string ProductDetailUrl { get { return ApiUrls.BuildUrl(StringTable.Get(36980)); } }
        public static string ProductCreateUrl { get { return ApiUrls.BuildUrl(StringTable.Get(36944)); } }
        public static string ProductDeleteUrl { get { return ApiUrls.BuildUrl(StringTable.Get(36913)); } }
        public static string ProductSearchUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37094)); } }

        public static class ProductImageUrls
        {
            //no parameter
            public static string ProductImagesUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37073)); } }
            /// <summary>
            /// Upload and delete both use ProductImagesUrl as their prefix, so any change to that
            /// property changes both.
            /// </summary>
            public static string ProductImageUploadUrl { get { return ProductImagesUrl + StringTable.Get(37051); } }
            public static string ProductImageDeleteUrl { get { return ProductImagesUrl + StringTable.Get(37020); } }
        }

        public static class ProductVariantUrls
        {
            //no parameter
            public static string VariantsUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37008)); } }
            /// <summary>
            /// Detail and delete extend VariantsUrl, each with its own table entry.
            /// </summary>
            public static string VariantDetailUrl { get { return VariantsUrl + StringTable.Get(37196); } }
            public static string VariantDeleteUrl { get { return VariantsUrl + StringTable.Get(37191); } }
        }

        public static class ProductPriceUrls
        {
            //no parameter
            public static string PricesUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37209)); } }
            /// <summary>
            /// Appended after PricesUrl's trailing w.j, giving BuildUrl(entry 37209, entry 37179).
            /// </summary>
            public static string PriceHistoryUrl { get { return PricesUrl + StringTable.Get(37179); } }
        }

        public static class ProductStockUrls
        {
            //no parameter
            public static string StockUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37128)); } }
            /// <summary>
            /// Derived from StockUrl in the same way rather than built separately.
            /// </summary>
            public static string StockAdjustUrl { get { return StockUrl + StringTable.Get(37372); } }
        }

        public static class ProductTagUrls
        {
            //no parameter
            public static string TagsUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37336)); } }
            /// <summary>
            /// Add and remove share TagsUrl as their prefix.
            /// </summary>
            public static string TagAddUrl { get { return TagsUrl + StringTable.Get(37300); } }
            public static string TagRemoveUrl { get { return TagsUrl + StringTable.Get(37258); } }
        }
    }

    public static class CustomerUrls
    {
        //no parameter
        public static string CustomerListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37275)); } }
        public static string CustomerDetailUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38515)); } }

        public static class CustomerAddressUrls
        {
            //no parameter
            public static string AddressesUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38442)); } }
            /// <summary>
            /// Both derive from AddressesUrl, so they always start with whatever it returns.
            /// </summary>
            public static string AddressDetailUrl { get { return AddressesUrl + StringTable.Get(38452); } }
            public static string AddressDeleteUrl { get { return AddressesUrl + StringTable.Get(38411); } }
        }

        public static class CustomerOrderUrls
        {
            //no parameter
            public static string CustomerOrdersUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38425)); } }
            /// <summary>
            /// Detail and cancel call BuildUrl themselves rather than extending CustomerOrdersUrl,
            /// so changing that property does not affect them.
            /// </summary>
            public static string CustomerOrderDetailUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38650)); } }
            public static string CustomerOrderCancelUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38623)); } }
        }

        public static class CustomerPaymentUrls
        {
            //no parameter
            public static string PaymentsUrl { get { return ApiUrls.BuildUrl(BasePath, StringTable.Get(38589)); } }
            public static string PaymentsAltUrl { get { return ApiUrls.BuildUrl(BasePath, StringTable.Get(38541)); } }
            /// <summary>
            /// Computed once at type initialisation, unlike the properties, which read the table
            /// again on every get. The nested card class shares it.
            /// </summary>
            private static readonly string BasePath = StringTable.Get(38556);

            public static class CustomerPaymentCardUrls
            {
                //no parameter
                public static string CardAddUrl { get { return ApiUrls.BuildUrl(ApiUrls.CustomerUrls.CustomerPaymentUrls.BasePath, StringTable.Get(38754)); } }
                public static string CardDetailUrl { get { return ApiUrls.BuildUrl(ApiUrls.CustomerUrls.CustomerPaymentUrls.BasePath, StringTable.Get(38724)); } }
                public static string CardDeleteUrl { get { return ApiUrls.BuildUrl(ApiUrls.CustomerUrls.CustomerPaymentUrls.BasePath, StringTable.Get(38696)); } }
            }
        }
    }

    public static class InvoiceUrls
    {
        //no parameter
        public static string InvoiceListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38707)); } }
        /// <summary>
        /// Extends InvoiceListUrl after its trailing w.j.
        /// </summary>
        public static string InvoiceExportUrl { get { return InvoiceListUrl + StringTable.Get(38886); } }
    }

    public static class ShipmentUrls
    {
        //no parameter
        public static string ShipmentListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38903)); } }
        /// <summary>
        /// Track and cancel both build on ShipmentListUrl.
        /// </summary>
        public static string ShipmentTrackUrl { get { return ShipmentListUrl + StringTable.Get(38829); } }
        public static string ShipmentCancelUrl { get { return ShipmentListUrl + StringTable.Get(38832); } }
    }

    public static class ReturnUrls
    {
        //no parameter
        public static string ReturnListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38810)); } }
        /// <summary>
        /// Detail and cancel extend ReturnListUrl, each with its own entry.
        /// </summary>
        public static string ReturnDetailUrl { get { return ReturnListUrl + StringTable.Get(38010); } }
        public static string ReturnCancelUrl { get { return ReturnListUrl + StringTable.Get(37982); } }
    }

    public static class SupplierUrls
    {
        //no parameter
        public static string SupplierDetailUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37921), StringTable.Get(37897)); } }

        public static class SupplierContactUrls
        {
            //no parameter
            public static string SupplierContactListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(37909)); } }
            /// <summary>
            /// Add, edit and remove extend SupplierContactListUrl rather than calling BuildUrl
            /// themselves.
            /// </summary>
            public static string SupplierContactAddUrl { get { return SupplierContactListUrl + StringTable.Get(38136); } }
            public static string SupplierContactEditUrl { get { return SupplierContactListUrl + StringTable.Get(38111); } }
            public static string SupplierContactRemoveUrl { get { return SupplierContactListUrl + StringTable.Get(38077); } }
        }

        public static class SupplierPolicyUrls
        {
            /// <summary>
            /// Each address pairs its own path entry with its own suffix entry. Neither depends on
            /// the other.
            /// </summary>
            public static string SupplierTermsUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38020), StringTable.Get(38246)); } }
            public static string SupplierPolicyAltUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38212), StringTable.Get(38176)); } }
        }
    }

    public static class CategoryUrls
    {
        //no parameter
        public static string CategoryListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38144)); } }
        public static string CategoryDetailUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38395)); } }

        public static class CategoryTreeUrls
        {
            //no parameter
            public static string CategoryTreeRootUrl { get { return ApiUrls.BuildUrl(StringTable.Get(38357)); } }
            /// <summary>
            /// Node and move extend CategoryTreeRootUrl.
            /// </summary>
            public static string CategoryTreeNodeUrl { get { return CategoryTreeRootUrl + StringTable.Get(38327); } }
            public static string CategoryTreeMoveUrl { get { return CategoryTreeRootUrl + StringTable.Get(38273); } }
        }
    }

    public static class ReviewUrls
    {
        /// <summary>
        /// Read once when the class initialises and used as the path for all five review addresses,
        /// which differ only in their suffix entries. The nested classes can reach it even though
        /// it is private.
        /// </summary>
        private static readonly string BasePath = StringTable.Get(38294);

        public static class ReviewVoteUrls
        {
            //no parameter
            public static string ReviewVoteUpUrl { get { return ApiUrls.BuildUrl(ApiUrls.ReviewUrls.BasePath, StringTable.Get(43642)); } }
            public static string ReviewVoteUrl { get { return ApiUrls.BuildUrl(ApiUrls.ReviewUrls.BasePath, StringTable.Get(43594)); } }
            public static string ReviewVoteDownUrl { get { return ApiUrls.BuildUrl(ApiUrls.ReviewUrls.BasePath, StringTable.Get(43608)); } }
        }

        public static class ReviewReplyUrls
        {
            //no parameter
            public static string ReviewReplyListUrl { get { return ApiUrls.BuildUrl(ApiUrls.ReviewUrls.BasePath, StringTable.Get(43565)); } }
            public static string ReviewReplyPostUrl { get { return ApiUrls.BuildUrl(ApiUrls.ReviewUrls.BasePath, StringTable.Get(43577)); } }
        }
    }

    public static class WishlistUrls
    {
        //no parameter
        public static string WishlistListUrl { get { return ApiUrls.BuildUrl(StringTable.Get(43526)); } }
        public static string WishlistAddUrl { get { return WishlistListUrl + StringTable.Get(43753); } }
    }

    public static class HelpUrls
    {
        //no parameter
        public static string HelpPageUrl { get { return ApiUrls.BuildUrl(StringTable.Get(43760)); } }
    }
}
