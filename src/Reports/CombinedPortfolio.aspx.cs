/*
 * Code-behind for a report page that shows the logged-in user's combined portfolio in GridView1.
 * On first load it fills the header, logo and disclaimer link, marks the combined button in the
 * PFMenu control as selected, records popup or frame mode, then binds the grid. While the grid
 * binds, each data row's numeric labels are rounded to two places, coloured by sign and given an
 * arrow image, and their values are added to the page's total fields. The footer row is bound
 * after the data rows in the same call, so it writes those running totals. The refresh button
 * rebinds the grid and logs any failure instead of throwing.
 */
using System;
using System.Data;
using FT;
using FT.GenericBL;
using FT.TradingBL;
using FTWebControl;

public partial class Reports_CombinedPortfolio : FT.BasePage
{
    /// <summary>
    /// Set from the session at the start of each LoadCombinedPortfolio call and passed to the
    /// report query.
    /// </summary>
    User objUser;
    /// <summary>
    /// Running totals start at zero for each page instance; GridView1_RowDataBound adds to them
    /// once per data row and reads them when the footer binds.
    /// </summary>
    double totalQty;
    double totalCrntMktVal;
    double totalInvstCost;
    double totalDailyGL;
    double totalGL;
    /// <summary>
    /// Stays null when no user is logged in, which makes LoadCombinedPortfolio show the no-data
    /// message instead of binding.
    /// </summary>
    DataTable dtCombined = null;
    DataTable dtHolding = null;
    DataTable dtToday = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request; postbacks rebuild the grid through
        // RefreshImageButton_Click instead.
        if (!Page.IsPostBack)
        {
            PortfolioHeaderLabel.Text = ConfigManager.MY_PORTFOLIO;
            ClientLogoImage.ImageUrl = IMAGESFolder + "clientlogoP.gif";
            lnkDisclaimer.Text = ConfigManager.PORTFOLIO_DISCLAIMER_TITLE;
            lnkDisclaimer.NavigateUrl = ConfigManager.PORTFOLIO_DISCLAIMER;

            // FindControl returns null if the menu lacks a button with these IDs, and the CssClass
            // assignments below would then throw.
            System.Web.UI.WebControls.Button lnkHoldingPortfolio = (System.Web.UI.WebControls.Button)(PFMenu.FindControl("lnkHoldingPortfolio"));
            System.Web.UI.WebControls.Button lnkTodaysPortfolio = (System.Web.UI.WebControls.Button)(PFMenu.FindControl("lnkTodaysPortfolio"));
            System.Web.UI.WebControls.Button lnkCombinedPortfolio = (System.Web.UI.WebControls.Button)(PFMenu.FindControl("lnkCombinedPortfolio"));

            lnkHoldingPortfolio.CssClass = "btn";
            lnkTodaysPortfolio.CssClass = "btn";
            lnkCombinedPortfolio.CssClass = "Selectedbtn"; 

            // Either query key, MenuId or FromSL, selects popup mode; the choice is kept in the
            // PopUpOrFrame field so it goes out with the page.
            if (Request.QueryString["MenuId"] != null||Request.QueryString["FromSL"] != null)
            {
                PopUpOrFrame.Value = "POPUP";
            }
            else
            {
                PopUpOrFrame.Value = "FRAME";
            }

            LoadCombinedPortfolio();
        }
    }

    private void LoadCombinedPortfolio()
    {
        objUser = SessionManager.GetLoggedinUser;
        try
        {
            // The session is checked here rather than objUser; with no user, dtCombined is left
            // null and the grid is not bound.
            if (SessionManager.GetLoggedinUser != null)
            {
                dtCombined = Reports.GetCombinedPortfolio(objUser, null);
            }

        }
        catch (Exception ex)
        {
            // Wraps the failure with the page name and rethrows; Page_Load does not catch it, but
            // RefreshImageButton_Click logs it.
            throw new Exception("CombinedPortfolio", ex);
        }

        // An empty table is handled the same as null: only the message label is set.
        if (dtCombined != null && dtCombined.Rows.Count > 0)
        {
            GridView1.DataSource = dtCombined;
            GridView1.DataBind();
        }
        else
        {
            NoDataLabel.Text = "No Stocks Available";
        }
        // Added whether or not rows were bound, and passes the grid's client ID to the setonScroll
        // script.
        Div.Attributes.Add("onscroll", "setonScroll(this,'" + GridView1.ClientID + "');");
    }

    protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            System.Web.UI.WebControls.Label LastTradedPriceLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("LastTradedPriceLabel");

            if (!(string.IsNullOrEmpty(LastTradedPriceLabel.Text)) && (!double.IsNaN(Convert.ToDouble(LastTradedPriceLabel.Text))))
            {
                LastTradedPriceLabel.Text = Convert.ToDouble(LastTradedPriceLabel.Text).ToString("0.00");
            }

            System.Web.UI.WebControls.Label PercentChangeLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("PercentChangeLabel");
            double PercentChange = 0.00;
            if (!(string.IsNullOrEmpty(PercentChangeLabel.Text)))
            {
                PercentChange = Convert.ToDouble(PercentChangeLabel.Text);
            }

            // Only positive values are reformatted: "1.5" becomes "+1.50", while "-1.5" or "0"
            // keep their original text.
            if (PercentChange > 0)
            {
                PercentChangeLabel.Text = "+" + PercentChange.ToString("0.00");
            }

            System.Web.UI.WebControls.Label ActualChangeLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("ActualChangeLabel");
            double ActualChange = 0.00;

            if (!(string.IsNullOrEmpty(ActualChangeLabel.Text))&&(!double.IsNaN(Convert.ToDouble(ActualChangeLabel.Text))))
            {
                ActualChange = Convert.ToDouble(ActualChangeLabel.Text);
            }
            // Rounding happens before colouring and the arrow choice, so a raw change of -0.004
            // rounds to 0, leaves the label uncoloured and shows the Aeq image.
            ChangeDecimalPlaces(ActualChangeLabel, ref ActualChange);
            ChangeColor(ActualChangeLabel, ActualChange);
            ActualChangeLabel.Text = ActualChange.ToString("0.00");

            System.Web.UI.WebControls.Label AverageBuyPriceLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("AverageBuyPriceLabel");
            double AverageBuyPrice = 0.00;
            if (!(string.IsNullOrEmpty(AverageBuyPriceLabel.Text)) && (!double.IsNaN(Convert.ToDouble(AverageBuyPriceLabel.Text))))
            {
                AverageBuyPrice = Convert.ToDouble(AverageBuyPriceLabel.Text);
            }
            ChangeDecimalPlaces(AverageBuyPriceLabel, ref AverageBuyPrice);
            AverageBuyPriceLabel.Text = AverageBuyPrice.ToString("0.00");


            System.Web.UI.WebControls.Label PercentUnrealizedLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("PercentUnrealizedLabel");
            double PercentUnrealized = 0.00;
            if (!(string.IsNullOrEmpty(PercentUnrealizedLabel.Text))&&(!double.IsNaN(Convert.ToDouble(PercentUnrealizedLabel.Text))))
            {
                PercentUnrealized = Convert.ToDouble(PercentUnrealizedLabel.Text);
            }

            ChangeDecimalPlaces(PercentUnrealizedLabel, ref PercentUnrealized);
            PercentUnrealizedLabel.Text = PercentUnrealized.ToString("0.00");

            System.Web.UI.WebControls.Label UnrealizedGainLossLabel= (System.Web.UI.WebControls.Label)e.Row.FindControl("UnrealizedGainLossLabel");
            double UnrealizedGainLoss = 0.00;
            if (!(string.IsNullOrEmpty(UnrealizedGainLossLabel.Text)) && (!double.IsNaN(Convert.ToDouble(UnrealizedGainLossLabel.Text))))
            {
                UnrealizedGainLoss = Convert.ToDouble(UnrealizedGainLossLabel.Text);
            }
            ChangeDecimalPlaces(UnrealizedGainLossLabel, ref UnrealizedGainLoss);
            ChangeColor(UnrealizedGainLossLabel, UnrealizedGainLoss);
            // The rounded value is summed, so the footer total matches the sum of the displayed
            // two-place figures.
            totalGL += UnrealizedGainLoss;
            UnrealizedGainLossLabel.Text = UnrealizedGainLoss.ToString("0.00");

            System.Web.UI.WebControls.Label DailyGainLossLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("DailyGainLossLabel");
            double DailyGainLoss = 0.00;
            if (!(string.IsNullOrEmpty(DailyGainLossLabel.Text)) && (!double.IsNaN(Convert.ToDouble(DailyGainLossLabel.Text))))
            {
                DailyGainLoss = Convert.ToDouble(DailyGainLossLabel.Text);
            }

            ChangeDecimalPlaces(DailyGainLossLabel, ref DailyGainLoss);
            ChangeColor(DailyGainLossLabel, DailyGainLoss);
            totalDailyGL += DailyGainLoss;
            DailyGainLossLabel.Text = DailyGainLoss.ToString("0.00");

            System.Web.UI.WebControls.Label QuantityLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("QuantityLabel");
            double Quantity = 0.00;
            if (!(string.IsNullOrEmpty(QuantityLabel.Text)) && (!double.IsNaN(Convert.ToDouble(QuantityLabel.Text))))
            {
                Quantity = Convert.ToDouble(QuantityLabel.Text);
            }
            // Quantity is summed without rounding and the label text is left unchanged.
            totalQty += Quantity;

            System.Web.UI.WebControls.Label CurrentMarketValueLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("CurrentMarketValueLabel");
            double CurrentMarketValue = 0.00;
            if (!(string.IsNullOrEmpty(CurrentMarketValueLabel.Text)) && (!double.IsNaN(Convert.ToDouble(CurrentMarketValueLabel.Text))))
            {
                CurrentMarketValue  = Convert.ToDouble(CurrentMarketValueLabel.Text);
            }

            ChangeDecimalPlaces(CurrentMarketValueLabel, ref CurrentMarketValue);
            totalCrntMktVal += CurrentMarketValue;
            CurrentMarketValueLabel.Text = CurrentMarketValue.ToString("0.00");

            System.Web.UI.WebControls.Label InvestmentCostLabel = (System.Web.UI.WebControls.Label)e.Row.FindControl("InvestmentCostLabel");
            double InvestmentCost = 0.00;
            if (!(string.IsNullOrEmpty(InvestmentCostLabel.Text)) && (!double.IsNaN(Convert.ToDouble(InvestmentCostLabel.Text))))
            {
                InvestmentCost = Convert.ToDouble(InvestmentCostLabel.Text);
            }

            ChangeDecimalPlaces(InvestmentCostLabel, ref InvestmentCost);
            totalInvstCost += InvestmentCost;
            InvestmentCostLabel.Text = InvestmentCost.ToString("0.00");

            System.Web.UI.WebControls.Image ImageLabel = (System.Web.UI.WebControls.Image)e.Row.FindControl("ImageLabel");
            ChangeImage(ImageLabel, ActualChange);

        }

        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Footer)
        {
            // The cell indexes must match the grid's column order.
            e.Row.Cells[0].Text = "Total";
            e.Row.Cells[0].CssClass = "fs14 ff txtbd";
            e.Row.Cells[2].Text = totalQty.ToString();
            e.Row.Cells[2].CssClass = "fs14 ff txtRt";
            e.Row.Cells[4].CssClass = "fs14 ff txtRt";
            // Current market value is shown bold above the investment cost in one cell.
            e.Row.Cells[4].Text = "<b>" + totalCrntMktVal.ToString("0.00") + "</b><br/>" + totalInvstCost.ToString("0.00");
            e.Row.Cells[6].Text = totalDailyGL.ToString("0.00");
            e.Row.Cells[6].CssClass = "fs14 ff txtRt txtbd";
            // A zero daily total is shown green, unlike ChangeColor, which leaves zero uncoloured.
            if (totalDailyGL < 0)
                e.Row.Cells[6].ForeColor = System.Drawing.Color.Red;
            else
                e.Row.Cells[6].ForeColor = System.Drawing.Color.Green;

            double totalPercnt = 0;
            // With zero cost the percentage stays 0 rather than dividing by zero.
            if (totalInvstCost != 0)
            {
                // Example: market value 1100 and cost 1000 give (1100 - 1000) / 1000 * 100 = 10.00
                // %.
                totalPercnt = ((totalCrntMktVal - totalInvstCost) / totalInvstCost) * 100;
            }
            e.Row.Cells[5].Text = "<b>" + totalGL.ToString("0.00") + "</b><br/>" + totalPercnt.ToString("0.00") + " %";
            e.Row.Cells[5].CssClass = "fs14 ff txtRt";
            if (totalGL < 0)
                e.Row.Cells[5].ForeColor = System.Drawing.Color.Red;
            else
                e.Row.Cells[5].ForeColor = System.Drawing.Color.Green;

        }

    }

    /// <summary>
    /// Zero leaves the label's existing colour unchanged.
    /// </summary>
    public void ChangeColor(System.Web.UI.WebControls.Label LabelToChange, double Value)
    {
        if (Value < 0)
            LabelToChange.ForeColor = System.Drawing.Color.Red;
        else if (Value > 0)
            LabelToChange.ForeColor = System.Drawing.Color.Green;

    }

    /// <summary>
    /// The image is made visible in every case: negative shows downarrow.gif, positive uparrow.gif,
    /// and exactly zero Aeq.gif.
    /// </summary>
    public void ChangeImage(System.Web.UI.WebControls.Image ImageToChange, double Value)
    {
        string arrow = string.Empty;

        if (Value < 0)
        {
            arrow = IMAGESFolder + "downarrow.gif";
            ImageToChange.ImageUrl = arrow;
            ImageToChange.Visible = true;
        }
        else if (Value > 0)
        {
            arrow = IMAGESFolder + "uparrow.gif";
            ImageToChange.Visible = true;
            ImageToChange.ImageUrl = arrow;
        }
        else
        {
            arrow = IMAGESFolder + "Aeq.gif";
            ImageToChange.Visible = true;
            ImageToChange.ImageUrl = arrow;
        }

    }

    public void ChangeDecimalPlaces(System.Web.UI.WebControls.Label LabelToChange, ref double Value)
    {
        // The value is rounded through decimal with halves away from zero, so 2.345 becomes 2.35
        // and -2.345 becomes -2.35; infinity, NaN or a value outside decimal's range makes the
        // cast throw OverflowException.
        Value = (double)Math.Round((decimal)Value, 2, MidpointRounding.AwayFromZero);
    }

    protected void RefreshImageButton_Click(object sender, EventArgs e)
    {
        try
        {
            string Extra = string.Empty;

            // Builds a query string from the incoming keys, for example "?MenuId=5&FromSL=1", or
            // "?FromSL=1" when only FromSL is present.
            if (Request.QueryString["MenuId"] != null)
            {
                Extra = "?MenuId=" + Request.QueryString["MenuId"];
            }
            if (Request.QueryString["FromSL"] != null)
            {
                if (!String.IsNullOrEmpty(Extra))
                {
                    Extra = Extra + "&FromSL=" + Request.QueryString["FromSL"];
                }

                else
                {
                    Extra = "?FromSL=" + Request.QueryString["FromSL"];
                }
            }

            // A postback creates a new page instance, so the totals start at zero again before the
            // grid is rebound.
            LoadCombinedPortfolio();
        }

        catch (Exception exp)
        {
            LogWriter.WriteLog("PortfolioNavigator.ascx", "lnkCombinedPortfolio_Click", exp.ToString());
            // Any exception, including the wrapped one from LoadCombinedPortfolio, is logged and
            // swallowed, so the page still renders.
            return;
        }
    }

}
