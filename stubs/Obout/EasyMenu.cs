// Stand-in for the commercial Obout EasyMenu (OboutInc.EasyMenu_Pro), which is not on NuGet.
// Only what the site uses: a menu that shows its items as links, a title and separators.
using System.Web.UI;

namespace OboutInc.EasyMenu_Pro
{
    public class EasyMenu : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\">");
            RenderChildren(writer);
            writer.Write("</div>");
        }
    }

    public class MenuItem : Control
    {
        public string InnerHtml { get; set; }
        public string Url { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Url))
                writer.Write("<span>" + InnerHtml + "</span> ");
            else
                writer.Write("<a href=\"" + ResolveUrl(Url) + "\">" + InnerHtml + "</a> ");
        }
    }

    public class MenuSeparator : Control
    {
        public string InnerHtml { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(InnerHtml + " ");
        }
    }
}
