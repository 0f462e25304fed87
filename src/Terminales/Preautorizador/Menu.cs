/*
 * Declares an ASP.NET user control that holds references to a set of EasyMenu menus, their items
 * and separators, and has no logic of its own. The fields are protected so ASP.NET can bind them
 * to controls with matching IDs, and the class itself never assigns or reads them.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OboutInc.EasyMenu_Pro;

namespace Preautorizador
{
    /// <summary>
    /// Because the class derives from UserControl, it can be placed in pages, and all its runtime
    /// behavior comes from the base class and the menu components.
    /// </summary>
    public class Menu : System.Web.UI.UserControl
    {
        /// <summary>
        /// ASP.NET fills a protected code-behind field only when this control's markup declares a
        /// control with the same ID, so renaming a field without changing that ID leaves the field
        /// null.
        /// </summary>
        protected OboutInc.EasyMenu_Pro.EasyMenu EasymenuMain;
        protected OboutInc.EasyMenu_Pro.MenuItem item1;
        protected OboutInc.EasyMenu_Pro.MenuSeparator mainMenuSeparator1;
        protected OboutInc.EasyMenu_Pro.MenuItem item2;
        protected OboutInc.EasyMenu_Pro.MenuSeparator mainMenuSeparator2;
        protected OboutInc.EasyMenu_Pro.MenuItem item3;
        protected OboutInc.EasyMenu_Pro.MenuSeparator mainMenuSeparator3;
        protected OboutInc.EasyMenu_Pro.MenuItem item4;
        /// <summary>
        /// Nothing in this class links these menus to EasymenuMain or to each other; each field is
        /// an independent reference.
        /// </summary>
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu1;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem11;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem12;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem13;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu2;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem21;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem22;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu3;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem31;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem32;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem33;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem34;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem35;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem36;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu4;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem41;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem42;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem43;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem44;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu13;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem131;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem132;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem133;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu21;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem211;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu22;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem221;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem222;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem223;
        protected OboutInc.EasyMenu_Pro.EasyMenu Easymenu222;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem2221;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem2222;
        protected OboutInc.EasyMenu_Pro.MenuItem menuItem2223;

        /// <summary>
        /// The empty constructor sets no field, so every menu reference stays null until ASP.NET
        /// binds the controls after construction.
        /// </summary>
        public Menu()
        {
          
        }
    }
}
