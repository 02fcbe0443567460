/*
 * Two singleton catalogs each map enum codes to text fetched from StringTable by number, and pass
 * that map plus one extra code to CatalogBase; each instance is built on the first read of
 * Instance.
 */
using System;
using System.Collections.Generic;

public class ErrorCatalog : CatalogBase<ErrorCode> {
    public static ErrorCatalog Instance {
        get {
            return lazyInstance.Value;
        }
    }

    /// <summary>
    /// The private constructor leaves lazyInstance as the only way to create an ErrorCatalog.
    /// </summary>
    private ErrorCatalog()
        : base(
            new Dictionary<ErrorCode, string> {
                { ErrorCode.CDN, StringTable.Get(65424) },
                { ErrorCode.FileManagement, StringTable.Get(64635) },
                { ErrorCode.MultipartUpload, StringTable.Get(64555) },
                { ErrorCode.S3Management, StringTable.Get(64543) }
            },
            ErrorCode.Default) {
    }

    /// <summary>
    /// Lazy's default thread-safety mode runs this factory at most once, even when several threads
    /// read Instance at the same time.
    /// </summary>
    private static readonly Lazy<ErrorCatalog> lazyInstance = new Lazy<ErrorCatalog>(() => new ErrorCatalog());
}

public class StatusCatalog2 : CatalogBase<StatusCode> {
    public static StatusCatalog2 Instance {
        get {
            return lazyInstance.Value;
        }
    }

    /// <summary>
    /// Built like ErrorCatalog, with StatusCode.Unspecified as the extra code passed to the base.
    /// </summary>
    private StatusCatalog2()
        : base(
            new Dictionary<StatusCode, string> {
                { StatusCode.Ok, StringTable.Get(63185) },
                { StatusCode.Warning, StringTable.Get(63143) },
                { StatusCode.Failure, StringTable.Get(63160) }
            },
            StatusCode.Unspecified){
    }

    private static readonly Lazy<StatusCatalog2> lazyInstance = new Lazy<StatusCatalog2>(() => new StatusCatalog2());
}
