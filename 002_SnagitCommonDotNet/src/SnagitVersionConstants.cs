/*
 * String constants for the product name and version parts, plus CurrVersionAsVersion, which parses
 * the full version string.
 */
using System;

internal static class SnagitVersionConstants {
    public const string CurrYear = "2022";
    public const string CurrMajor = "22";
    public const string CurrDisplayVersion = "2022";
    public const string CurrMinor = "1";
    public const string CurrMaint = "0";
    public const string CurrBuildNum = "20078";
    public const string CurrVersion = "22.1.0.20078";
    public const string CurrVersionNoBuild = "22.1.0";
    public const string CurrVersionNumber = "22.1";
    public const string PrevMajor = "21";
    public const string ProductName = "Snagit";
    public const string CompanyName = "ObsaDex Corporation";
    public const string ProductNameWithMajorVersion = "Snagit 22";
    public const string ProductNameWithMajorDisplayVersion = "Snagit 2022";

    /// <summary>
    /// Parses CurrVersion into a new Version on each access, so CurrVersion must stay dotted and
    /// numeric or this getter throws.
    /// </summary>
    public static Version CurrVersionAsVersion =>
        new (CurrVersion);
}
