<%@ Page Language="C#" AutoEventWireup="true" CodeFile="CombinedPortfolio.aspx.cs" Inherits="Reports_CombinedPortfolio" %>
<%@ Register Src="~/UserControls/PortfolioNavigator.ascx" TagName="PortfolioNavigator" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Combined Portfolio</title>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 12px; }
        .btn { background: #e8e8e8; border: 1px solid #999; }
        .Selectedbtn { background: #036; color: #fff; border: 1px solid #036; font-weight: bold; }
        .fs14 { font-size: 14px; }
        .ff { font-family: Arial, sans-serif; }
        .txtbd { font-weight: bold; }
        .txtRt { text-align: right; }
        #Div { height: 400px; overflow: auto; }
        #Div th { background: #ddd; }
    </style>
    <script type="text/javascript">
        // Keeps the grid's header row in view while the div around it scrolls.
        function setonScroll(div, gridId) {
            var grid = document.getElementById(gridId);
            if (grid && grid.rows.length > 0) {
                grid.rows[0].style.position = "relative";
                grid.rows[0].style.top = div.scrollTop + "px";
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Image ID="ClientLogoImage" runat="server" />
        <asp:Label ID="PortfolioHeaderLabel" runat="server" CssClass="fs14 ff txtbd" />
        <asp:HyperLink ID="lnkDisclaimer" runat="server" Target="_blank" />
        <div>
            <uc:PortfolioNavigator ID="PFMenu" runat="server" />
            <asp:ImageButton ID="RefreshImageButton" runat="server" ImageUrl="~/Images/refresh.gif" AlternateText="Refresh" ToolTip="Refresh" OnClick="RefreshImageButton_Click" />
        </div>
        <asp:HiddenField ID="PopUpOrFrame" runat="server" />
        <asp:Label ID="NoDataLabel" runat="server" CssClass="fs14 ff" EnableViewState="false" />
        <div id="Div" runat="server">
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="GridView1_RowDataBound" CssClass="ff" CellPadding="4">
                <Columns>
                    <asp:BoundField DataField="Symbol" HeaderText="Symbol" />
                    <asp:TemplateField HeaderText="Last Traded Price / Change (%)" ItemStyle-CssClass="txtRt">
                        <ItemTemplate>
                            <asp:Label ID="LastTradedPriceLabel" runat="server" Text='<%# Eval("LastTradedPrice") %>' />
                            <asp:Image ID="ImageLabel" runat="server" Visible="false" />
                            <asp:Label ID="ActualChangeLabel" runat="server" Text='<%# Eval("ActualChange") %>' />
                            (<asp:Label ID="PercentChangeLabel" runat="server" Text='<%# Eval("PercentChange") %>' />%)
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Quantity" ItemStyle-CssClass="txtRt">
                        <ItemTemplate><asp:Label ID="QuantityLabel" runat="server" Text='<%# Eval("Quantity") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Average Buy Price" ItemStyle-CssClass="txtRt">
                        <ItemTemplate><asp:Label ID="AverageBuyPriceLabel" runat="server" Text='<%# Eval("AverageBuyPrice") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Market Value / Investment Cost" ItemStyle-CssClass="txtRt">
                        <ItemTemplate>
                            <b><asp:Label ID="CurrentMarketValueLabel" runat="server" Text='<%# Eval("CurrentMarketValue") %>' /></b><br />
                            <asp:Label ID="InvestmentCostLabel" runat="server" Text='<%# Eval("InvestmentCost") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Unrealized Gain/Loss / %" ItemStyle-CssClass="txtRt">
                        <ItemTemplate>
                            <b><asp:Label ID="UnrealizedGainLossLabel" runat="server" Text='<%# Eval("UnrealizedGainLoss") %>' /></b><br />
                            <asp:Label ID="PercentUnrealizedLabel" runat="server" Text='<%# Eval("PercentUnrealized") %>' /> %
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Daily Gain/Loss" ItemStyle-CssClass="txtRt">
                        <ItemTemplate><asp:Label ID="DailyGainLossLabel" runat="server" Text='<%# Eval("DailyGainLoss") %>' /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
