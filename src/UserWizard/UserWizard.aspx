<%@ Page Language="C#" MasterPageFile="app-frame.master"
    Inherits="UserWizard" Title="App Frame" %>

<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder3" runat="Server">
    <table style="width: 100%" border="0" cellpadding="0" cellspacing="0">
        <tr class="displaygrid_mnuBar">
            <td height="25px" align="left">
                <asp:Label ID="lblMessage" runat="server" CssClass="controlfont" EnableViewState="false" />
                        </td>
                    </tr>
                    </table>
    <asp:Wizard ID="User_Wizard" ActiveStepIndex="0" runat="server" Height="101px" Width="99%"
        OnFinishButtonClick="User_Wizard_FinishButtonClick" DisplayCancelButton="True"
        OnCancelButtonClick="User_Wizard_CancelButtonClick" CellPadding="0" CellSpacing="0"
        HeaderText="Users - Add">
        <HeaderTemplate>
         
            <table width="100%" border="0" cellpadding="0" cellspacing="0">            
            <tr>
                <td align="left"><asp:Label ID="lblTopHeader" runat="server" Font-Bold="True" Font-Size="10pt" Text="Users - Add" CssClass="pgForm_title" Visible="true"></asp:Label></td>
                <td align="right"><asp:Panel ID="resetPassworddivtrigger" runat="server" 
                                Width="130px" BorderColor="Gray" BorderStyle="Solid" BorderWidth="0">
                                <asp:Button ID="btnResetPassword" runat="server" 
                                    Text="Reset Password" CausesValidation="False" OnClientClick="javascript:return false;" />
                            </asp:Panel>
                            <asp:Panel ID="div_reset_password" runat="server" BorderColor="Gray" 
                                BorderStyle="Solid" BorderWidth="1px" BackColor="White" Height="120px" Width="200px">
                                    <table cellpadding="0" cellspacing="0">
                                        <tr>
                                            <td align="left" style="font-family: Verdana; font-size: 8pt">
                                            </td>
                                        </tr>
                                        <tr>
                                            <td align="left">
                                                <asp:TextBox ID="txtNewPassword" onChange="javascript:resetRPText();" 
                                                    TextMode="Password" MaxLength ="50" width="100%" runat="server" CssClass="defaultFont" 
                                                    Font-Size="X-Small"></asp:TextBox>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td align="left" style="font-family: Verdana; font-size: 8pt">
                                            </td>
                                        </tr>
                                        <tr>
                                            <td align="left">
                                                <asp:TextBox ID="txtConfirmPassword" onChange="javascript:resetRPText();" 
                                                    TextMode="Password" MaxLength ="50" width="100%" runat="server" CssClass="defaultFont" 
                                                    Font-Size="X-Small"></asp:TextBox>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td height="30px">
                                                <asp:Label ID="rp_status" runat="server" CssClass="defaultFont" Font-Size="XX-Small"></asp:Label>
                                       </td>
                                    </tr>
                                </table>
                            </asp:Panel>
                            <ajaxToolkit:HoverMenuExtender ID="HoverMenuExtender1" DynamicServicePath="" 
                                Enabled="True" OffsetX="-57" OffsetY="20" 
                                PopupControlID="div_reset_password" TargetControlID="resetPassworddivtrigger" 
                                runat="server">
                                            </ajaxToolkit:HoverMenuExtender></td>
            </tr>
            </table>
        </HeaderTemplate>
        <SideBarTemplate>
            <asp:DataList ID="SideBarList" runat="server">
                <ItemTemplate>
                    <asp:LinkButton ID="SideBarButton" runat="server"></asp:LinkButton>
                    <asp:Label ID="lblHeader" runat="server" Font-Bold="true" Font-Size="10pt" Text="sks"
                        CssClass="defaultFont" Visible="true"></asp:Label>
                </ItemTemplate>
                <SelectedItemStyle Font-Bold="true" />
            </asp:DataList>
        </SideBarTemplate>
        <StartNavigationTemplate>
            <asp:Button ID="StartNextButton" runat="server" CommandName="MoveNext" Text="Next" />
            <asp:Button ID="CancelButton" runat="server" CausesValidation="False" CommandName="Cancel"
                Text="Cancel" />
        </StartNavigationTemplate>
        <FinishNavigationTemplate>
            <asp:Button ID="FinishPreviousButton" runat="server" CausesValidation="False" CommandName="MovePrevious"
                Text="Previous" />
            <asp:Button ID="FinishButton" runat="server" CommandName="MoveComplete" Text="Finish" />
            <asp:Button ID="CancelButton" runat="server" CausesValidation="False" CommandName="Cancel"
                Text="Cancel" />
        </FinishNavigationTemplate>
        <SideBarStyle Width="210px" />
        <NavigationStyle VerticalAlign="Top"  CssClass="displaygridbottom" Height="30px" />
        <WizardSteps>
            <asp:WizardStep ID="UserWizardStep1" runat="server" Title="User Creation Wizard - Step 1">
                <table id="Table1" style="font-size: 8pt;" class="defaultFont" border="0" cellpadding="0" cellspacing="0" width="100%">
                    <tr>
                        <td colspan="4">
                            <asp:Label ID="lblHeader" runat="server" Font-Bold="True" Font-Size="10pt" Text="Users - Add"
                                CssClass="defaultFont" Visible="false"></asp:Label>
                            </td>
                        <td>                            
                        </td>
                    </tr>
                    <tr>
                        <td id="td_Page_ToopTip" runat="server" colspan="5">
                        </td>
                    </tr>
                    <tr>
                        <td align="left">
                            <asp:Label ID="Label1" runat="server" Text="User ID" Font-Size="8pt" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td id="hc_TB_user_id" runat="server" valign="top">
                            <table border="0" cellpadding="0" cellspacing="0">
                                <tr>
                                    <td>
                            <asp:TextBox ID="TB_user_id" runat="server" CssClass="defaultFont" 
                                            Font-Size="8pt" Width="210px"></asp:TextBox>
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TB_user_id"
                                            CssClass="defaultFont" Display="None" ErrorMessage="Please enter User ID" Font-Size="8pt"
                                            Width="123px"></asp:RequiredFieldValidator>
                                    </td>
                                </tr>
                            </table>
                            
                        </td>
                        <td>
                            
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label5" runat="server" Text="First name" Width="81px" 
                                Font-Size="8pt" CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <table border="0" cellpadding="0" cellspacing="0">
                                <tr>
                                    <td>
                            <asp:TextBox ID="TB_first_name" runat="server" CssClass="defaultFont" 
                                Font-Size="8pt" Width="210px"></asp:TextBox>
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TB_first_name"
                                CssClass="defaultFont" Display="Dynamic" ErrorMessage="Please enter First name"
                                Font-Size="8pt" Width="123px"></asp:RequiredFieldValidator>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label10" runat="server" Text="Mid initial" Font-Size="8pt" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:TextBox ID="TB_mid_initial" runat="server" CssClass="defaultFont" 
                                Font-Size="8pt" MaxLength="4" Width="210px"></asp:TextBox>
                        </td>
                        <td>
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label8" runat="server" Text="Last name" Font-Size="8pt" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <table border="0" cellpadding="0" cellspacing="0">
                                <tr>
                                    <td>
                            <asp:TextBox ID="TB_last_name" runat="server" CssClass="defaultFont" 
                                Font-Size="8pt" Width="210px"></asp:TextBox>
                                    </td>
                                </tr>
                                <tr>
                                    <td style="width: 100px">
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TB_last_name"
                                CssClass="defaultFont" Display="Dynamic" ErrorMessage="Please enter Last name"
                                Font-Size="8pt" Width="123px"></asp:RequiredFieldValidator>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label11" runat="server" Text="E-mail" CssClass="controllabelfont"></asp:Label>
                        </td>
                        <td valign="top">
                            <table border="0" cellpadding="0" cellspacing="0">
                                <tr>
                                    <td>
                            <asp:TextBox ID="TB_email_id" runat="server" CssClass="controlfont" 
                                Width="210px"></asp:TextBox>
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" 
                                ControlToValidate="TB_email_id"
                                Display="Dynamic" 
                                ErrorMessage="Please enter valid E-mail id" 
                                CssClass="controlfont" 
                                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*">Please enter valid E-mail id</asp:RegularExpressionValidator>
                                    </td>
                                </tr>
                            </table>
                        </td>
                        <td>
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label19" runat="server" Font-Size="8pt" Text="Home Page Menu" 
                                Width="108px" CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_home_page_menu" runat="server" Width="210px" 
                                CssClass="defaultFont" Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label6" runat="server" Text="Country" Width="74px" Font-Size="8pt" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_country" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                        <td valign="top">
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label9" runat="server" Text="Time Zone" Font-Size="8pt" 
                                Width="89px" CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_time_zone" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label13" runat="server" Text="Currency" Width="88px" Font-Size="8pt" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_currency_id" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                        <td>
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label2" runat="server" Font-Size="8pt" Text="Locale" Width="95px" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_Locale" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label20" runat="server" Text="Hint Question" Width="89px" 
                                Font-Size="8pt" CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_hint_question" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                        <td valign="top">
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label21" runat="server" Font-Size="8pt" Text="Hint Answer" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:TextBox ID="TB_hint_answer" runat="server" CssClass="defaultFont" 
                                Font-Size="8pt" Width="210px"></asp:TextBox>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label15" runat="server" Font-Size="8pt" Text="Title" Width="57px" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_title" runat="server" Width="210px" 
                                AutoPostBack="True" CssClass="defaultFont" Font-Size="8pt" 
                                onselectedindexchanged="DD_title_SelectedIndexChanged">
                            </asp:DropDownList>
                        </td>
                        <td valign="top">
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label16" runat="server" Font-Size="8pt" Text="Reporting To" 
                                Width="77px" CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_reporting_to" runat="server" Width="210px" 
                                CssClass="defaultFont" Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">                            
                            <asp:Label ID="Label17" runat="server" Font-Size="8pt" Text="Theme" Width="57px" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_theme" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                            </td>
                        <td valign="top">
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label18" runat="server" Text="Custodian Filter" Width="108px" 
                                Font-Size="8pt" CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top"><asp:DropDownList ID="DD_custodian_filter" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label22" runat="server" Font-Size="8pt" Text="User role" Width="95px" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <asp:DropDownList ID="DD_role_id" runat="server" Width="210px" CssClass="defaultFont" 
                                Font-Size="8pt">
                            </asp:DropDownList>
                        </td>
                        <td valign="top">
                        </td>
                        <td valign="top">
                            <asp:Label ID="lblDefaultDashboard" runat="server" Text="Default Dashboard" 
                                CssClass="controllabelfont"></asp:Label>
                        </td>
                        <td valign="top">
                        <asp:DropDownList ID="DD_Default_Dashboard" 
                                runat="server" CssClass="controlfont" Width="210px">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="Label7" runat="server" CssClass="controllabelfont" 
                                Text="Active"></asp:Label>
                            </td>
                        <td valign="top" runat="server">
                            <asp:CheckBox ID="CB_Active" runat="server" />
                        </td>
                        <td valign="top">
                        </td>
                        <td valign="top">
                            <asp:Label ID="Label4" runat="server" CssClass="controllabelfont" 
                                Text="Owner"></asp:Label>
                        </td>
                        <td id="tdownerid" runat="server" valign="top">
                            <asp:DropDownList ID="ddownerid_dd" runat="server" CssClass="controlfont" 
                                Visible="False"> </asp:DropDownList>                            
                            <asp:HiddenField ID="ownerid" runat="server" />
                        <asp:TextBox ID="txt_ownerid" runat="server" CssClass="controlfont" 
                                Width="210px"></asp:TextBox>
                        <asp:Image ID="imgsearch" CssClass="searchPopup" ImageUrl="~/Images/search.gif" 
                                runat="server" />                        
                        </td>
                    </tr>
                    <tr>
                        <td valign="top">
                            <asp:Label ID="lbl_password" runat="server" Font-Size="8pt" Text="Password" 
                                CssClass="ControlLabelFont"></asp:Label>
                        </td>
                        <td valign="top">
                            <table border="0" cellpadding="0" cellspacing="0">
                                <tr>
                                    <td>
                            <asp:TextBox ID="TB_password" runat="server" CssClass="defaultFont" 
                                        Font-Size="8pt" TextMode="Password" Width="210px"></asp:TextBox>
                                        <asp:Image ID="img_pass" runat="server" ImageUrl="Images/key.gif" />
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                            <asp:RequiredFieldValidator 
                                ID="RequiredFieldValidator4" runat="server" 
                                ControlToValidate="TB_password" 
                                CssClass="defaultFont" 
                                ErrorMessage="Please enter Password" Font-Size="8pt" Width="123px"></asp:RequiredFieldValidator>
                                    </td>
                                </tr>
                            </table>
                        </td>
                        <td>
                        </td>
                        <td>
                        </td>
                        <td id="Td2" runat="server">
                        </td>
                    </tr>
                    <tr>
                        <td>
                            </td>
                        <td id="Td1" runat="server">
                        </td>
                        <td>
                        </td>
                        <td>
                            </td>
                        <td id="Td3" runat="server">
                        </td>
                    </tr>
                    <tr>
                        <td colspan="5">
                            <asp:HiddenField ID="ps_rowkey" runat="server" />
                            <asp:HiddenField ID="HF_created_by" runat="server" />
                            <asp:HiddenField ID="HF_created_at" runat="server" />
                            <asp:HiddenField ID="HF_owner_id" runat="server" />
                            <asp:HiddenField ID="HF_user_role_rowkey" runat="server" />
                            <asp:HiddenField ID="HF_password" 
                                runat="server" />
                            </td>
                    </tr>
                </table>
            </asp:WizardStep>
        </WizardSteps>
        <HeaderStyle CssClass="pgForm_title" VerticalAlign="Middle" 
            HorizontalAlign="Right" Height="25px" />
        <StepStyle VerticalAlign="Middle" />
    </asp:Wizard>
</asp:Content>
