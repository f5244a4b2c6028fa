/*
 * Output layout: None keeps JSON compact, Indented adds line breaks and indentation.
 */
namespace Newtonsoft.Json
{
    public enum Formatting
    {
        None,
        Indented
    }
}
