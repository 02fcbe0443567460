/*
 * Holds fixed product identity constants and builds display labels from string-table entries, so
 * callers get the title, license label and flavor text ready-made.
 */
using System;

public class AppInfo
{
    public const string Version = "10.3.1";
    public const string ProductName = "S3 Browser";
    public const string Description = "S3 Browser - User Interface for Amazon S3 Service";
    public const string ShortDescription = "User Interface for Amazon S3 Service";
    public const string CliProductName = "S3 Browser Command Line Interface";
    public const string CliTitle = "S3 Browser Command Line Interface";
    public const string CompanyName = "DraleZa Software, LLC";
    public const string Copyright = "Copyright © 2008-2021 DraleZa Software, LLC. All rights reserved.";

    /// <summary>
    /// Read once when the class initializes; Title places it between two other table strings.
    /// </summary>
    public static readonly string VersionTag = StringTable.Get(40575);

    public static string Flavor
    {
        get
        {
            if (!RuntimeInfo.Check())
            {
                return StringTable.Get(39365);
            }
            return StringTable.Get(39361);
        }
    }

    public static string LicenseLabel
    {
        get
        {
            // Appends one of two suffixes to a shared prefix, chosen by LicenseState.IsActive on
            // every read, so the label follows license changes without caching.
            return StringTable.Get(39389) + (LicenseState.IsActive ? StringTable.Get(39325) : StringTable.Get(39336));
        }
    }

    public static string Title
    {
        get
        {
            return StringTable.Get(39321) + VersionTag + StringTable.Get(40573);
        }
    }

    public static int BuildMonth
    {
        get
        {
            return 12;
        }
    }

    public static int BuildYear
    {
        get
        {
            return 2021;
        }
    }

    public static DateTime BuildDate
    {
        get
        {
            // The day is fixed at 28, and the year and month come from the two properties above.
            return new DateTime(BuildYear, BuildMonth, 28);
        }
    }
}
