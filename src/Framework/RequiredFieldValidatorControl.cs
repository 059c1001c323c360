using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Summary Description	: The application's asp:RequiredFieldValidator (web.config tagMapping). Mono renders a span
///                       with a Width as display:inline-block, after the display:none that hides a Dynamic
///                       validator, so its message showed before any check. The width is written here without the
///                       inline-block, so the display:none stands until a check fails.
/// </summary>
public class RequiredFieldValidatorControl : RequiredFieldValidator
{
    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
        Unit width = Width;
        ControlStyle.Width = Unit.Empty;
        base.AddAttributesToRender(writer);
        ControlStyle.Width = width;
        if (!width.IsEmpty) { writer.AddStyleAttribute(HtmlTextWriterStyle.Width, width.ToString()); }
    }
}
