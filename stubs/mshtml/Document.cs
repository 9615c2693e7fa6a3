// Stand-in for Microsoft.mshtml (the Internet Explorer DOM interop): the interfaces and members of the document, its
// elements, styles, selection and text ranges that the project calls. On Windows the WebBrowser control's
// Document.DomDocument implements them; Mono's WebBrowser has no engine here (no DomDocument), so they stay interfaces.
using System.Collections;

namespace mshtml
{
    public interface IHTMLStyle
    {
        object color { get; set; }
        object backgroundColor { get; set; }
    }

    public interface IHTMLStyle3
    {
        object scrollbarArrowColor { get; set; }
        object scrollbar3dLightColor { get; set; }
        object scrollbarDarkShadowColor { get; set; }
        object scrollbarFaceColor { get; set; }
        object scrollbarHighlightColor { get; set; }
        object scrollbarShadowColor { get; set; }
        object scrollbarTrackColor { get; set; }
    }

    public interface IHTMLElement
    {
        IHTMLStyle style { get; }
    }

    public interface IHTMLTxtRange
    {
        void collapse(bool Start = true);
        int moveStart(string Unit, int Count = 1);
        bool findText(string String, int count = 1073741823, int Flags = 0);
        void select();
    }

    public interface IHTMLBodyElement
    {
        IHTMLTxtRange createTextRange();
    }

    public interface IHTMLSelectionObject
    {
        string type { get; }
        object createRange();
        void empty();
    }

    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        IHTMLSelectionObject selection { get; }
    }

    public interface IHTMLDOMNode
    {
        int nodeType { get; }
        object nodeValue { get; set; }
        IHTMLDOMNode parentNode { get; }
        object childNodes { get; }
        IHTMLDOMNode insertBefore(IHTMLDOMNode newChild, object refChild);
        IHTMLDOMNode appendChild(IHTMLDOMNode newChild);
        IHTMLDOMNode removeChild(IHTMLDOMNode oldChild);
    }

    public interface IHTMLDOMChildrenCollection : IEnumerable
    {
        int length { get; }
        object item(int index);
    }

    public interface HTMLDocument : IHTMLDocument2
    {
        IHTMLDOMNode createTextNode(string text);
        IHTMLElement createElement(string eTag);
    }
}
