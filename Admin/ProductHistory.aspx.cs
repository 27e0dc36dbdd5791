/*
 * Lists products for an admin, filtered by category, subcategory and product-name text, and offers
 * two views: the full product grid with bulk delete, and a New Arrival grid whose rows can be
 * moved up or down. Each query goes through Cls_Product.MasterProduct_Details with a trailing
 * operation code that picks the action. Choosing a category refills the subcategory list through
 * Cls_Category. FillProduct and FillgrdNewArrival read the current dropdown and text-box values,
 * so the filters must be filled before either runs. Errors surface as JavaScript alerts.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_ProductHistory : System.Web.UI.Page
{


    protected void Page_Load(object sender, EventArgs e)
    {
        // Any request without a UserId in session is sent to Login.aspx.
        if (Session["UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }

        // The lists and grid are filled only on first load, so postbacks don't reset the user's
        // selections; FillCategory runs first because FillProduct reads both dropdowns, which then
        // hold the "0" placeholders.
        if (!IsPostBack)
        {
            FillCategory();
            FillProduct();
        }
    }

    /// <summary>
    /// This Method Used To Fill Category
    /// </summary>
    private void FillCategory()
    {
        try
        {
            DataSet dsCatgory = new DataSet();
            Cls_Category obj = new Cls_Category();
            // The "SELECTDDL" operation supplies the category rows; the first table gives
            // CategoryName as text and C_Id as value.
            dsCatgory = obj.Category_Details("", "", "SELECTDDL");
            if (dsCatgory.Tables[0].Rows.Count > 0)
            {
                ddlCategory.DataSource = dsCatgory.Tables[0];
                ddlCategory.DataTextField = "CategoryName";
                ddlCategory.DataValueField = "C_Id";
                ddlCategory.DataBind();
            }
            // The placeholder is inserted after binding, at index 0 with value "0", so it stays
            // first even when no rows were bound; the subcategory list holds only its placeholder
            // until a category is chosen.
            ddlCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlCategory.SelectedIndex = 0;
            ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlSubCategory.SelectedIndex = 0;
        }
        catch (Exception ex)
        {
            // The message is escaped with JavaScriptStringEncode so quotes in it don't break the
            // alert script.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Index 0 is the "--Select--" placeholder, which has no subcategories to load.
            if (ddlCategory.SelectedIndex != 0)
            {
                FillSubCategory(ddlCategory.SelectedValue);
            }
            else
            {
                // Back on the placeholder, the previous category's subcategories go.
                ddlSubCategory.Items.Clear();
                ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// This Method Used To Fill SubCategory
    /// </summary>
    /// <param name="C_Id">Holds Category Id</param>
    private void FillSubCategory(string C_Id)
    {
        try
        {
            DataSet dsCategory = new DataSet();
            Cls_Category obj = new Cls_Category();
            // "SELECTID" with the category id returns that category's subcategories, bound as
            // SubCategoryName and SC_Id.
            dsCategory = obj.Category_Details(C_Id, "", "SELECTID");
            if (dsCategory.Tables[0].Rows.Count > 0)
            {
                ddlSubCategory.DataSource = dsCategory.Tables[0];
                ddlSubCategory.DataTextField = "SubCategoryName";
                ddlSubCategory.DataValueField = "SC_Id";
                ddlSubCategory.DataBind();
            }
            else
            {
                // Binding an empty source drops items left from a previously chosen category, so
                // only the placeholder added below remains.
                ddlSubCategory.DataSource = string.Empty;
                ddlSubCategory.DataBind();
            }
            ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlSubCategory.SelectedIndex = 0;
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    /// <summary>
    /// This Method Used To Redirect To Product Details
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BtnNew_Click(object sender, EventArgs e)
    {
        try
        {
            Response.Redirect("Product.aspx");
        }
        catch (Exception)
        {
        }
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        try
        {
            // Filters are reset before reloading, so FillProduct sends category "0", subcategory
            // "0" and empty name text.
            ClearAll();
            FillProduct();
        }
        catch (Exception)
        {
        }
    }

    public void ClearAll()
    {
        ddlCategory.SelectedIndex = 0;
        ddlSubCategory.SelectedIndex = 0;
        txtProduct.Text = "";
    }

    /// <summary>
    /// This Mtehod Used To Fill Product
    /// </summary>
    private void FillProduct()
    {
        try
        {
            DataSet dsProduct = new DataSet();
            Cls_Product obj = new Cls_Product();

            // The second and third arguments are the category and subcategory ids, the fourth the
            // trimmed name text and the last the "SELECT" operation; the other positions carry
            // blanks or "0".
            dsProduct = obj.MasterProduct_Details("", ddlCategory.SelectedValue, ddlSubCategory.SelectedValue, txtProduct.Text.Trim(), "", "", "", "", "0", "0", "0", "0", "0", "", "", "", "", "", "", "", "SELECT");
            if (dsProduct.Tables[0].Rows.Count > 0)
            {
                // The stored page number follows the grid's page.
                Session["pageNumber"] = grdProduct.PageIndex.ToString();
                grdProduct.DataSource = dsProduct.Tables[0];
                grdProduct.DataBind();
            }
            else
            {
                // With no rows, binding null empties the grid instead of leaving earlier rows on
                // screen.
                grdProduct.DataSource = null;
                grdProduct.DataBind();
            }
            // This view shows the product grid and Delete, which only works on grdProduct rows.
            divgrdProduct.Visible = true;
            divNewArrival.Visible = false;
            btnDelete.Visible = true;
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // lblCategory receives the selected category's value, "0" when the placeholder is
        // selected.
        lblCategory.Text = ddlCategory.SelectedItem.Value;
        FillProduct();
    }

    /// <summary>
    /// This Method Used To Delete Product details
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string str = string.Empty;

        try
        {
            // GridView.Rows holds only the rows of the page on screen, so only those checkboxes
            // are read.
            foreach (GridViewRow grdrow in grdProduct.Rows)
            {
                if (((CheckBox)grdrow.FindControl("Chk_Delete")).Checked)
                {
                    // Each checked row's id is appended with a comma; ids 12 and 15 give "12,15,",
                    // trimmed below to "12,15".
                    str = str + ((Label)grdrow.FindControl("lblPrd_Id")).Text + ",";
                }
            }

            if (str == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('Please Check Atleast One Product For Delete...')", true);
            }
            else
            {
                str = str.TrimEnd(',');
                DeleteProduct(str);
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    /// <summary>
    /// This Method Used To Delete Products
    /// </summary>
    /// <param name="Ids">Holds Product Ids</param>
    private void DeleteProduct(string Ids)
    {
        try
        {
            DataSet dsDelete = new DataSet();
            Cls_Product obj = new Cls_Product();

            // The comma-separated ids go in the fifth argument with the "DELETE" operation.
            dsDelete = obj.MasterProduct_Details("", "", "", "", Ids, "", "", "", "0", "0", "0", "0", "0", "", "", "", "", "", "", "", "DELETE");

            if (dsDelete.Tables[0].Rows.Count > 0)
            {
                // The first cell is read as status and message split on "~": "success~Deleted"
                // alerts "Deleted" and reloads the grid; any other result alerts the text before
                // the first "~". With no rows returned, nothing is shown.
                string strArr = dsDelete.Tables[0].Rows[0][0].ToString();
                string[] strarray;
                strarray = strArr.Split('~');
                if (strarray[0] == "success")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SuccessPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(strarray[1]) + "')", true);
                    FillProduct();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(strarray[0]) + "')", true);
                }
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    protected void grdProduct_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // PageIndex is set before FillProduct rebinds, so the new page is the one displayed.
        grdProduct.PageIndex = e.NewPageIndex;
        Session["pageNumber"] = e.NewPageIndex;
        FillProduct();
    }

    protected void grdProduct_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The command argument carries the product id, passed to Product.aspx in the query
            // string for editing.
            if (e.CommandName == "EDITDATA")
            {
                string strPrd_Id = e.CommandArgument.ToString();
                Response.Redirect("Product.aspx?Prd_Id=" + strPrd_Id);
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    protected void btnNewArrival_Click(object sender, EventArgs e)
    {
        // Visibility is set here and set the same way again inside FillgrdNewArrival.
        divNewArrival.Visible = true;
        divgrdProduct.Visible = false;
        FillgrdNewArrival();
    }

    /// <summary>
    /// This Mtehod Used To Fill New Arrival Products
    /// </summary>
    private void FillgrdNewArrival()
    {
        try
        {
            DataSet dsProduct = new DataSet();
            Cls_Product obj = new Cls_Product();

            // Uses the same filters as FillProduct but the "SELECTED" operation.
            dsProduct = obj.MasterProduct_Details("", ddlCategory.SelectedValue, ddlSubCategory.SelectedValue, txtProduct.Text.Trim(), "", "", "", "", "0", "0", "0", "0", "0", "", "", "", "", "", "", "", "SELECTED");
            if (dsProduct.Tables[0].Rows.Count > 0)
            {
                // The stored page number is set to "0" whatever page this grid shows.
                Session["pageNumber"] = "0";
                grdNewArrival.DataSource = dsProduct.Tables[0];
                grdNewArrival.DataBind();
            }
            else
            {
                grdNewArrival.DataSource = null;
                grdNewArrival.DataBind();
            }
            divgrdProduct.Visible = false;
            divNewArrival.Visible = true;
            // Delete is hidden because it only reads grdProduct's checkboxes.
            btnDelete.Visible = false;
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
    protected void grdNewArrival_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index is applied first, then the list is queried and rebound.
        grdNewArrival.PageIndex = e.NewPageIndex;
        FillgrdNewArrival();
    }
    protected void grdNewArrival_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        DataSet dsGroup = new DataSet();
        Cls_Product objm_Prd = new Cls_Product();
        int iIndex = 0;
        try
        {
            if (e.CommandName == "EDITDATA")
            {
                string strPrd_Id = e.CommandArgument.ToString();
                Response.Redirect("Product.aspx?Prd_Id=" + strPrd_Id);
            }
            else if (e.CommandName == "Up")
            {
                // The command argument is a row index on the current page; Up pairs that row with
                // the one above it, and both rows' OrderingNo and Prd_Id come from DataKeys, so
                // the grid's DataKeyNames must include both fields.
                iIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow grdr = grdNewArrival.Rows[iIndex];
                GridViewRow grdr2 = grdNewArrival.Rows[iIndex - 1];
                int ordering1 = Convert.ToInt32(grdNewArrival.DataKeys[grdr.RowIndex].Values["OrderingNo"].ToString());
                int prdId = Convert.ToInt32(grdNewArrival.DataKeys[grdr.RowIndex].Values["Prd_Id"].ToString());
                int neighbourPrdId = Convert.ToInt32(grdNewArrival.DataKeys[grdr2.RowIndex].Values["Prd_Id"].ToString());
                int ordering2 = Convert.ToInt32(grdNewArrival.DataKeys[grdr2.RowIndex].Values["OrderingNo"].ToString());
                // Both product ids are passed with the two ordering numbers in crossed order,
                // neighbour's number first; with the clicked row at 5 and the one above at 4, the
                // call gets (clicked id, neighbour id, 4, 5), and the grid is rebound to show the
                // new order.
                objm_Prd.updateProductOrdering(prdId, neighbourPrdId, ordering2, ordering1);
                FillgrdNewArrival();
            }
            else if (e.CommandName == "Down")
            {
                iIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow grdr = grdNewArrival.Rows[iIndex];
                // Down mirrors Up, pairing the row with the one below it.
                GridViewRow grdr2 = grdNewArrival.Rows[iIndex + 1];
                int ordering1 = Convert.ToInt32(grdNewArrival.DataKeys[grdr.RowIndex].Values["OrderingNo"].ToString());
                int prdId = Convert.ToInt32(grdNewArrival.DataKeys[grdr.RowIndex].Values["Prd_Id"].ToString());
                int neighbourPrdId = Convert.ToInt32(grdNewArrival.DataKeys[grdr2.RowIndex].Values["Prd_Id"].ToString());
                int ordering2 = Convert.ToInt32(grdNewArrival.DataKeys[grdr2.RowIndex].Values["OrderingNo"].ToString());
                objm_Prd.updateProductOrdering(prdId, neighbourPrdId, ordering2, ordering1);
                FillgrdNewArrival();
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
        finally
        {
            objm_Prd = null;
        }
    }
}
