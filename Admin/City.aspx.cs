/*
 * Admin page for city records with state, transport percent and kilometre values. It has an
 * add/edit form, a paged grid filtered by city name and state, and bulk delete by checkbox. Every
 * call goes through Cls_City.City_Details with eight arguments ending in a mode string, and writes
 * reply with "status~message" in the first cell. The Save caption and lblCityId hold the edit
 * state, and lblCity1 and lblState hold the applied search filter between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_City : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect(string) ends the request, so the handlers below can assume
        // Session["UserId"] exists.
        if (Session["UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
        // Lists and grid are bound only on first load; rebinding on postback would reset the
        // selections the handlers read.
        if (!IsPostBack)
        {
            FillState();
            FillState1();
            FillGrid();
        }
    }
    /// <summary>
    /// Binds the edit form's state list, showing StateName and posting State_Id. "--Select--" with
    /// value "0" is added even when no rows return, so index 0 is always the placeholder.
    /// </summary>
    private void FillState()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_City objcity = new Cls_City();
            ds = objcity.State_Details(string.Empty, string.Empty, "SELECTDDL");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlState.DataSource = ds.Tables[0];
                ddlState.DataTextField = "StateName";
                ddlState.DataValueField = "State_Id";
                ddlState.DataBind();
            }
            ddlState.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlState.SelectedIndex = 0;
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// Same query and placeholder as FillState, but for the search panel's state list, which
    /// btnRefresh resets to index 0.
    /// </summary>
    private void FillState1()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_City objcity = new Cls_City();
            ds = objcity.State_Details(string.Empty, string.Empty, "SELECTDDL");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlState1.DataSource = ds.Tables[0];
                ddlState1.DataTextField = "StateName";
                ddlState1.DataValueField = "State_Id";
                ddlState1.DataBind();
            }
            ddlState1.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlState1.SelectedIndex = 0;
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// City and state filters come from the labels set by btnSearch. The fifth argument, however,
    /// is the edit form's txtTP box, so any text left there filters the grid too. clearall empties
    /// it before the reload after a save. With no rows the grid is bound to null to drop stale
    /// rows.
    /// </summary>
    private void FillGrid()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_City objcity = new Cls_City();
            ds = objcity.City_Details(string.Empty, lblCity1.Text, string.Empty, lblState.Text,txtTP.Text, string.Empty, string.Empty, "SELECT");
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdCity.DataSource = ds.Tables[0];
                grdCity.DataBind();
            }
            else
            {
                grdCity.DataSource = null;
                grdCity.DataBind();
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    protected void btnClearAll_Click(object sender, EventArgs e)
    {
        clearall();
    }
    /// <summary>
    /// Resets the form to insert mode; the caption change back to "Save" is what makes the next
    /// save an INSERT.
    /// </summary>
    private void clearall()
    {
        txtCity.Text = txtTP.Text = txtkilometer.Text = "";
        ddlState.SelectedIndex = 0;
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Only checked rows on the page now shown are gathered. Checked ids 4 and 9 give "4,9," and
    /// then "4,9".
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string Ids = string.Empty;
        try
        {
            foreach (GridViewRow gr in grdCity.Rows)
            {
                if (((CheckBox)gr.FindControl("Chk_Delete")).Checked)
                {
                    Ids = Ids + ((Label)gr.FindControl("lblCity_Id")).Text + ",";
                }
            }
            if (Ids == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('Please Check Atleast One Category For Delete...')", true);
            }
            else
            {
                Ids = Ids.TrimEnd(',');
                DeleteCity(Ids);
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // "Save" inserts with an empty id; any other caption, set by GetDetails, updates the
        // record whose id is in lblCityId.
        if (btnSave.Text == "Save")
        {
            SaveUpdateCity(string.Empty, "INSERT");
        }
        else
        {
            SaveUpdateCity(lblCityId.Text.Trim(), "UPDATE");
        }
    }
    /// <summary>
    /// One DELETE call carries all ids. "success~text" shows the text and reloads the grid; any
    /// other reply shows the part before the first "~". An empty table shows nothing.
    /// </summary>
    private void DeleteCity(string Ids)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_City objcity = new Cls_City();
            ds = objcity.City_Details(string.Empty, string.Empty, Ids, string.Empty, string.Empty, string.Empty, string.Empty,"DELETE");
            if (ds.Tables[0].Rows.Count > 0)
            {
                string[] Msg = ds.Tables[0].Rows[0][0].ToString().Split('~');
                if (Msg[0] == "success")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SuccessPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[1]) + "')", true);
                    FillGrid();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[0]) + "')", true);
                }
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// Sends the trimmed city name, the chosen State_Id, the percent and kilometre text as typed,
    /// and the session user. On success the form clears before the reload.
    /// </summary>
    private void SaveUpdateCity(string id, string Mode)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_City objcity = new Cls_City();
            ds = objcity.City_Details(id, txtCity.Text.Trim(), string.Empty, ddlState.SelectedItem.Value,txtTP.Text,txtkilometer.Text, Session["UserId"].ToString(), Mode);
            string[] Msg = ds.Tables[0].Rows[0][0].ToString().Split('~');
            if (Msg[0] == "success")
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "SuccessPopUp", "alert('"+HttpUtility.JavaScriptStringEncode(Msg[1])+"');", true);
                clearall();
                FillGrid();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "WrongPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[0]) + "');", true);
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// A "--Select--" choice makes the state filter "0", while btnRefresh sets it to "", so the two
    /// are sent as different values.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        lblCity1.Text = txtCity1.Text;
        lblState.Text = ddlState1.SelectedItem.Value;
        FillGrid();
    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        lblCity1.Text = txtCity1.Text = "";
        lblState.Text = "";
        ddlState1.SelectedIndex = 0;
        FillGrid();
    }
    protected void grdCity_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "EDITDATA")
            {
                string CityId = e.CommandArgument.ToString();
                GetDetails(CityId);
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// PageIndex is set before FillGrid rebinds, or the grid would stay on the old page.
    /// </summary>
    protected void grdCity_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdCity.PageIndex = e.NewPageIndex;
        FillGrid();
    }
    /// <summary>
    /// Fills the form from the SELECTID row and switches the caption to "Update". If State_Id is
    /// not an item in ddlState, setting SelectedValue throws after the text boxes are already
    /// filled, and the caption stays as it was.
    /// </summary>
    private void GetDetails(string CityId)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_City objcity = new Cls_City();
            ds = objcity.City_Details(CityId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "SELECTID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblCityId.Text = ds.Tables[0].Rows[0]["City_Id"].ToString();
                txtCity.Text = ds.Tables[0].Rows[0]["CityName"].ToString();
                txtTP.Text = ds.Tables[0].Rows[0]["TransportPercent"].ToString();
                txtkilometer.Text = ds.Tables[0].Rows[0]["City_Kilometer"].ToString();
                ddlState.SelectedValue = ds.Tables[0].Rows[0]["State_Id"].ToString();
                btnSave.Text = "Update";
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
}
