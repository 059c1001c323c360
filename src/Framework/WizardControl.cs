using System;
using System.Web.UI.WebControls;

/// <summary>
/// Summary Description	: The application's asp:Wizard (web.config tagMapping). Mono's Wizard rebuilds its controls
///                       whenever DisplaySideBar is set, even to the value it has; UserWizard sets it on every request,
///                       which would drop the posted Finish and Cancel clicks. This wizard rebuilds only on a change,
///                       and shows no side bar unless asked to. Finish also checks the input masks on the server.
/// </summary>
public class WizardControl : Wizard
{
    public WizardControl()
    {
        base.DisplaySideBar = false;
    }

    public override bool DisplaySideBar
    {
        get { return base.DisplaySideBar; }
        set { if (value != base.DisplaySideBar) { base.DisplaySideBar = value; } }
    }

    protected override void OnFinishButtonClick(WizardNavigationEventArgs e)
    {
        if (!PageCommonFunctions.CheckInputMasks(this))
        {
            e.Cancel = true;
            return;
        }
        base.OnFinishButtonClick(e);
    }
}
