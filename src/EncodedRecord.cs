/// <summary>
/// Constructs an EntityBase from text after passing it through Encoder.b.
/// </summary>
public class EncodedRecord : EntityBase
{
    public EncodedRecord(string text) : base(Encoder.b(text)) { }
}
