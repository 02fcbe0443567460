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
        return StringTable.a(15752) + target.b + StringTable.a(15768) + target.djk;
    }

    public ConfigReader(TargetSpec target): base(StringTable.a(12909))
    {
        this.target = target;
        h(StringTable.a(12899), this.target.djk);
        h(StringTable.a(12922), this.target.b);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        ax();
        XmlElement documentElement = XmlDocuments.c(ai()).DocumentElement;
        // After Do the target is replaced by the one parsed from the reply, so Config returns the
        // constructor's target only until then.
        target = TargetSpec.a(documentElement[StringTable.a(12879)]);
        ay(StringTable.a(12891) + target.b + StringTable.a(12857) + target.djk);
    }
}
