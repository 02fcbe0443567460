using System.Xml;

public class ConfigReader : SyncTaskBase
{
    private TargetSpec target;

    public TargetSpec Config
    {
        get { return target; }
    }

    protected override string InitStatus()
    {
        return StringTable.Get(15752) + target.b + StringTable.Get(15768) + target.djk;
    }

    public ConfigReader(TargetSpec target): base(StringTable.Get(12909))
    {
        this.target = target;
        h(StringTable.Get(12899), this.target.djk);
        h(StringTable.Get(12922), this.target.b);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        BeginWork();
        XmlElement documentElement = XmlDocuments.LoadXmlDocument(ai()).DocumentElement;
        // After Do the target is replaced by the one parsed from the reply, so Config returns the
        // constructor's target only until then.
        target = TargetSpec.a(documentElement[StringTable.Get(12879)]);
        SetStatus(StringTable.Get(12891) + target.b + StringTable.Get(12857) + target.djk);
    }
}
