/*
 * Checks core rules without a server. It covers retries in WorkerPool.ProcessJob, equality of
 * Coefficients, and region, signature and limit lookups. It also covers ServerProfile kinds,
 * NaturalOrderComparer ordering, the three-character StringTable tokens used across the sources,
 * and catalog label fallbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using s3browser_win32;
using Xunit;

public class CoreRulesTests
{
    /// <summary>
    /// Job that throws on its first Failures attempts and succeeds afterwards, counting every call
    /// in Attempts.
    /// </summary>
    private class FlakyJob : Job
    {
        public int Failures;
        public int Attempts;

        public override void Do()
        {
            // The pre-increment counts this call before the check: Failures = 2 throws on attempts
            // 1 and 2 and succeeds on 3.
            if (++Attempts <= Failures)
            {
                throw new InvalidOperationException("boom " + Attempts);
            }
        }
    }

    public CoreRulesTests()
    {
        // A zero retry delay lets retries happen without waiting.
        AppConfig.Settings.RetryDelay.Value = 0;
    }

    private static int RunJob(FlakyJob job, out bool result)
    {
        int completed = 0;
        // Counts Completed events so tests can check it fires once however many attempts ran.
        job.Completed += (s, e) => completed++;
        result = WorkerPool.ProcessJob(job);
        return completed;
    }

    [Fact]
    public void ProcessJobRetriesAFailingJobUntilItSucceeds()
    {
        // Two failures, then success: ProcessJob returns true after 3 attempts with one Completed
        // event.
        var job = new FlakyJob { Failures = 2 };

        int completed = RunJob(job, out bool result);

        Assert.True(result);
        Assert.Equal(JobState.Finished, job.State);
        Assert.Equal(3, job.Attempts);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void ProcessJobGivesUpAfterDetPlusOneAttemptsAndKeepsTheError()
    {
        // With int.MaxValue failures every attempt throws, so only the retry limit ends the loop.
        var job = new FlakyJob { Failures = int.MaxValue };

        int completed = RunJob(job, out bool result);

        Assert.False(result);
        Assert.Equal(JobState.Failed, job.State);
        Assert.True(job.HasFailed);
        // The first attempt plus MaxRetries retries.
        Assert.Equal(job.MaxRetries + 1, job.Attempts);
        Assert.Equal(typeof(InvalidOperationException).ToString(), job.ErrorType);
        // The kept message is the last attempt's, for example boom 4 when MaxRetries is 3.
        Assert.Equal("boom " + job.Attempts, job.ErrorMessage);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void CoefficientsEqualOnlyWithTheSameTypeAndTheSameInnerDictionaries()
    {
        var region = new Region();
        // Sharing the Factors instance makes two fresh regions equal, with equal hash codes.
        Assert.True(region.Equals((object)new Region { Factors = region.Factors }));
        Assert.Equal(region.GetHashCode(), new Region { Factors = region.Factors }.GetHashCode());
        // FieldsEqual compares the inner dictionaries by reference: equal numbers are not enough.
        Assert.False(region.Equals((object)new Region()));
        // Same factors, category, code and name, but another runtime type.
        Assert.False(region.Equals((object)new DefaultCoefficients { Factors = region.Factors }));
        // A different Code breaks equality even with the same Factors.
        Assert.False(region.Equals((object)new Region { Factors = region.Factors, Code = "us-east-1" }));
    }

    [Fact]
    public void CoefficientsOperatorsTreatTwoNullsAsEqualAndNullAsUnequalToAnInstance()
    {
        // Two nulls compare equal; null against an instance is unequal either way round, and
        // Equals(null) is false.
        Coefficients none = null;
        var region = new Region();
        Assert.True(none == null);
        Assert.False(none == region);
        Assert.False(region == none);
        Assert.True(region != none);
        Assert.False(region.Equals((object)none));
    }

    [Fact]
    public void GetRegionNameMatchesCodeAndGetRegionCodeMatchesNameBothFallingBackToTheFirstRegion()
    {
        var account = new GovCloudPartition();
        Coefficients first = account.Regions[0], second = account.Regions[1];
        // Code and Name must differ, or a lookup by the wrong field would match by accident.
        Assert.NotEqual(second.Code, second.Name);

        // Each lookup matches only its own field: a name passed as a code, or a code passed as a
        // name, falls back to the first region.
        Assert.Equal(second.Name, account.GetRegionName(second.Code));
        Assert.Equal(first.Name, account.GetRegionName(second.Name));
        Assert.Equal(second.Code, account.GetRegionCode(second.Name));
        Assert.Equal(first.Code, account.GetRegionCode(second.Code));
    }

    [Fact]
    public void GetSignatureTakesTheRegionsSignatureAndFallsBackToTheAccountSignature()
    {
        // The account signature is set to V2 so that the fallback is distinguishable from the
        // region's V4.
        var account = new GovCloudPartition { Signature = Sig.V2 };
        Coefficients second = account.Regions[1];

        Assert.Equal(Sig.V4, account.GetSignature(second.Name));
        // An unknown region takes the account signature.
        Assert.Equal(Sig.V2, account.GetSignature("nowhere"));
    }

    [Theory]
    [InlineData("us-east-1", LimitKind.Standard, Factor.Request, 0.013f)]
    [InlineData("us-east-1", LimitKind.Archive, Factor.Retrieval, 0.00034f)]
    [InlineData("us-east-1", LimitKind.Archive, Factor.Base, float.MaxValue)]
    [InlineData("us-east-1", (LimitKind)7, Factor.Base, float.MaxValue)]
    [InlineData("nowhere", LimitKind.Standard, Factor.Request, float.MaxValue)]
    public void GetLimitReadsTheRegionsFactorOrGivesMaxValue(string region, LimitKind kind, Factor factor, float expected)
    {
        // A factor missing for the kind, an undefined kind such as 7, or an unknown region all
        // give float.MaxValue; listed values come from the default account's us-east-1 factors.
        Assert.Equal(expected, new DefaultAccount().GetLimit(kind, factor, region));
    }

    [Theory]
    [InlineData(true, false, ActionKind.Download)]
    [InlineData(false, true, ActionKind.Upload)]
    [InlineData(true, true, ActionKind.Custom)]
    [InlineData(false, false, ActionKind.Custom)]
    public void ServerProfileKindFollowsWhichSideCarriesTheS3Prefix(bool remoteAddress, bool remoteLocation, ActionKind expected)
    {
        // The StringTable prefix marks a side as remote; paths under the home folder are local.
        string prefix = StringTable.Get(46779);
        var profile = new ServerProfile
        {
            Address = (remoteAddress ? prefix + "bucket/" : "/home/user/") + "dir",
            Location = (remoteLocation ? prefix + "bucket/" : "/home/user/") + "other",
        };

        // A remote address alone gives Download, a remote location alone gives Upload, and both or
        // neither give Custom.
        Assert.Equal(expected, profile.Kind);
    }

    [Theory]
    [InlineData(null, "", 0)]
    [InlineData("", "a", -1)]
    [InlineData("a", null, 1)]
    [InlineData("ab", "abc", -1)]
    [InlineData("abc", "ab", 1)]
    [InlineData("abd", "abc", 1)]
    [InlineData("10", "9", -1)]
    [InlineData("B", "a", -1)]
    [InlineData("same", "same", 0)]
    public void NaturalOrderComparerOrdersByOrdinalCharactersThenLength(string x, string y, int sign)
    {
        // Only the sign is checked; the rows show 10 before 9 and B before a, so characters
        // compare ordinally one by one, a shorter prefix sorts first, and null ranks with the
        // empty string.
        Assert.Equal(sign, Math.Sign(new NaturalOrderComparer().Compare(x, y)));
    }

    [Fact]
    public void StringTableGivesDistinctThreeCharacterTokensForEveryIdTheSourcesUse()
    {
        // Matches decimal or hex literal ids passed to StringTable.Get or ResourceNames.Get
        // anywhere in the sources.
        var pattern = new Regex(@"\b(?:StringTable|ResourceNames)\s*\.\s*Get\s*\(\s*(0[xX][0-9A-Fa-f]+|\d+)\s*\)");
        var ids = new HashSet<int>();
        foreach (string file in Directory.GetFiles(FindSource(), "*.cs", SearchOption.AllDirectories))
        {
            // Build output folders are skipped so generated copies are not counted.
            if (file.Contains(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar)
                || file.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
            {
                continue;
            }
            foreach (Match match in pattern.Matches(File.ReadAllText(file)))
            {
                string literal = match.Groups[1].Value;
                // Hex literals are parsed in base 16, so 0x10 and 16 count as the same id.
                ids.Add(literal.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(literal, 16) : int.Parse(literal));
            }
        }
        // More than 500 ids guards against searching the wrong folder or a pattern that matches
        // nothing.
        Assert.True(ids.Count > 500, "only " + ids.Count + " ids found");

        foreach (int id in ids)
        {
            string token = StringTable.Get(id);
            // Each token is a letter followed by two letters or digits, and ResourceNames must
            // give the same token.
            Assert.Matches("^[A-Za-z][A-Za-z0-9]{2}$", token);
            Assert.Equal(token, ResourceNames.Get(id));
        }
        // Grouping ids by token lists any ids that share a token; there must be none.
        var clashes = ids.GroupBy(StringTable.Get).Where(g => g.Count() > 1).Select(g => g.Key + ": " + string.Join(", ", g));
        Assert.Empty(clashes);
    }

    private static string FindSource()
    {
        // Tries the working folder, then the binary folder, walking up from each to the first one
        // with src/S3Cli.csproj.
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory })
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "src", "S3Cli.csproj")))
                {
                    return Path.Combine(dir.FullName, "src");
                }
            }
        }
        throw new DirectoryNotFoundException("src/S3Cli.csproj not found above " + Directory.GetCurrentDirectory());
    }

    [Fact]
    public void CatalogFallsBackToTheFallbacksLabelThenToItsName()
    {
        // Both the Unknown value and an undefined value get the fallback label.
        Assert.Equal("Unknown", AccountTypeLabels.Instance.GetLabel(AccountType.Unknown));
        Assert.Equal("Unknown", AccountTypeLabels.Instance.GetLabel((AccountType)99));
        // A value missing from the dictionary takes the fallback key's label, so China gets
        // Default's label d.
        var catalog = new CatalogBase<AccountType>(new Dictionary<AccountType, string> { { AccountType.Default, "d" } }, AccountType.Default);
        Assert.Equal("d", catalog.GetLabel(AccountType.China));
    }
}
