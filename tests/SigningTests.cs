using System;
using System.Collections.Generic;
using Xunit;

public class SigningTests
{
    private const string AccessKey = "AKIAIOSFODNN7EXAMPLE";
    private const string SecretKey = "wJalrXUtnFEMI/K7MDENG/bPxRfiCYEXAMPLEKEY";

    // The first three signatures are the ones published in the S3 documentation's SigV4 examples
    // (GET Object, GET Bucket lifecycle, GET Bucket with max-keys/prefix); the last two come from
    // botocore's S3SigV4Auth signing the same request at the same time.
    [Theory]
    [InlineData("test.txt", "", "bytes=0-9", "f0e8bdb87c964420e857bd35b5d6ed310bd44f0170aba48dd91039c6036bdb41")]
    [InlineData("", "lifecycle=", null, "fea454ca298b7da1c68078a5d1bdbfbbe0d65c699e0f91ac7a200a0136783543")]
    [InlineData("", "prefix=J&max-keys=2", null, "34b48302e7b5fa45bde8084f4b7868a86f0a534bc59db6670ed5711ef69dc6f7")]
    [InlineData("", "prefix=a b/c\u00e9&list-type=2&delimiter=/&marker=x~y", null, "ff41c07e1bd4559295ace822238f02a836bbfd35844900a4e60a3411d518ea6e")]
    [InlineData("dir/my photo \u00e9t\u00e9+1~.txt", "", null, "c534caf96d0f024d7506e5f3f21f8893f15e45cf3295d855ce3e6c92747f48e2")]
    public void V4MatchesTheReferenceSignature(string key, string query, string range, string signature)
    {
        var parameters = new Dictionary<string, string>();
        foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int equals = pair.IndexOf('=');
            parameters[pair.Substring(0, equals)] = pair.Substring(equals + 1);
        }
        // Inserted out of order and in mixed case: V4 must lower-case and sort them.
        var headers = new Dictionary<string, string>
        {
            { "x-amz-date", "20130524T000000Z" },
            { "x-amz-content-sha256", AwsSignature.EmptyPayloadHash },
            { "Host", "examplebucket.s3.amazonaws.com" },
        };
        if (range != null)
        {
            headers["Range"] = range;
        }

        string authorization = AwsSignature.V4(AccessKey, SecretKey, "us-east-1", "s3", "GET", "/" + AwsSignature.UriEncode(key, false),
            parameters, headers, AwsSignature.EmptyPayloadHash, new DateTime(2013, 5, 24, 0, 0, 0, DateTimeKind.Utc));

        Assert.Equal("AWS4-HMAC-SHA256 Credential=AKIAIOSFODNN7EXAMPLE/20130524/us-east-1/s3/aws4_request, SignedHeaders=host;"
            + (range != null ? "range;" : "") + "x-amz-content-sha256;x-amz-date, Signature=" + signature, authorization);
    }

    // Reference: botocore's HmacV1Auth on the path-style request, with the Date line empty as the
    // S3 documentation requires when x-amz-date is sent.
    [Fact]
    public void V2MatchesBotocoreHmacV1()
    {
        var headers = new Dictionary<string, string>
        {
            { "X-Amz-Meta-Author", " Alice " },
            { "Content-Type", "image/jpeg" },
            { "x-amz-date", "Fri, 24 May 2013 00:00:00 GMT" },
            { "Cache-Control", "no-cache" },
            { "x-amz-meta-a", "1" },
        };

        string authorization = AwsSignature.V2(AccessKey, SecretKey, "PUT", "/examplebucket/photos/my%20photo.jpg?versionId=3HL4kq", headers);

        Assert.Equal("AWS AKIAIOSFODNN7EXAMPLE:7Q+8rIlxxz7hXhDsDrK6SFLFhJU=", authorization);
    }
}
