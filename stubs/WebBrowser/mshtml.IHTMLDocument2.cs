// Stand-in for the mshtml interop interface IHTMLDocument2 (Internet Explorer's document), which no
// package serves: only the two members HtmlEditor calls. The WebBrowser stand-in's HtmlDocument
// implements it. Compiled in when not building on Windows.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        bool queryCommandState(string cmdID);
        object queryCommandValue(string cmdID);
    }
}
