/// <summary>
/// Names the control characters that separate sections of encoded command text.
/// </summary>
public class CommandDecoder
{
    public const char SOH = '\u0001';

    public const char STX = '\u0002';

    public const char ETX = '\u0003';

    public const char EOT = '\u0004';

    public const char ENQ = '\u0005';

    public const char TAB = '\t';
}
