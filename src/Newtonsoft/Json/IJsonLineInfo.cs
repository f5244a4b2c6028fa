/*
 * Exposes a line and column position, with HasLineInfo telling whether they're available.
 */
namespace Newtonsoft.Json
{
    public interface IJsonLineInfo
    {
        int LineNumber { get; }
        int LinePosition { get; }
        bool HasLineInfo();
    }
}
