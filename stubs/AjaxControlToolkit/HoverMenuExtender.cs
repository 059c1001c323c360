// Stand-in for AjaxControlToolkit's HoverMenuExtender (the toolkit is not served by the package registry).
// Written from UserWizard.aspx's use of it: the properties the markup sets, and the behaviour it relies on:
// the popup panel is hidden, and shown beside the target while the pointer is over the target or the popup.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class HoverMenuExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public string DynamicServicePath { get; set; }

        private bool enabled = true;
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer.FindControl(TargetControlID ?? "");
            Control popup = NamingContainer.FindControl(PopupControlID ?? "");
            if (!Enabled || target == null || popup == null || !target.Visible || !popup.Visible) { return; }
            writer.Write("<script type=\"text/javascript\">(function(){"
                + "var t=document.getElementById('" + target.ClientID + "'),p=document.getElementById('" + popup.ClientID + "');"
                + "if(!t||!p)return;var timer=null;p.style.display='none';p.style.position='absolute';"
                + "function show(){clearTimeout(timer);var r=t.getBoundingClientRect();"
                + "p.style.left=(r.left+window.pageXOffset+(" + OffsetX + "))+'px';p.style.top=(r.top+window.pageYOffset+(" + OffsetY + "))+'px';"
                + "p.style.display='block';}"
                + "function hide(){timer=setTimeout(function(){p.style.display='none';},100);}"
                + "t.onmouseover=show;p.onmouseover=show;t.onmouseout=hide;p.onmouseout=hide;})();</script>");
        }
    }
}
