using System;
using System.IO;
using System.Net;
using System.Web;

public abstract class SourceLoader : Job
{
    protected readonly bool ShouldDecode;
    public string Output;

    protected override string InitStatus()
        => "getting a list of available regions in " + StatusLabels.Instance.GetLabel(Kind);

    protected Outcome Kind = Outcome.Unknown;
    public SourceLoader(string address, bool doTruncate) { Address = address; ShouldDecode = doTruncate; }

    public static SourceLoader Create(Outcome serviceType, string path, bool doTruncate)
    {
        switch (serviceType)
        {
            case Outcome.Success: return new HttpSourceLoader(path, doTruncate);
            case Outcome.Partial: return new FileSourceLoader(path, doTruncate);

            // An unexpected value is logged, then handled by the HTTP loader below rather than
            // failing.
            default: Log.Write("wrong value of metaId: " + ((int)serviceType).ToString());
                break;
        }
        return new HttpSourceLoader(path, doTruncate);
    }
}

public class HttpSourceLoader : SourceLoader
{
    public HttpSourceLoader(string address, bool decode) : base(address, decode) { Kind = Outcome.Success; }

    public override void Do()
    {
        if (IsCancelled) return;
        BeginWork();

        var sampleRequest = WebRequest.Create(StringTable.Get(19432) + Address);

        // A proxy lookup failure is ignored, so the request goes out with the default proxy.
        try { sampleRequest.Proxy = ProxyResolver.ResolveProxy(); }
        catch { }

        using (var sampleResponse = sampleRequest.GetResponse())
        using (var res = sampleResponse.GetResponseStream())
            ReadRegions(new StreamReader(res).ReadToEnd());
    }

    void ReadRegions(string regStr)
    {
        // Invalid content throws with the raw response in the message; Output is set only when the
        // content is valid.
        if (ContentCodec.Default.IsValid(regStr))
            Output = ShouldDecode ? ContentCodec.Default.Decode(regStr) : regStr;
        else throw new Exception("error getting regions: " + regStr);

        LogInfo("got s3 location list");
    }
}
