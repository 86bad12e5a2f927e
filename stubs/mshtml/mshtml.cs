// Stands in for the Microsoft HTML Object Library interop (Microsoft.mshtml). On Windows the
// interop takes its place: there the browser's document and text ranges implement these.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        bool execCommand(string cmdID, bool showUI, object value);
    }

    public interface IHTMLTxtRange
    {
        string text { get; }
    }
}
