/*
 * Runs the admin form for adding and editing a product. The form covers category and subcategory
 * lists, text fields, package check boxes, stock and new-arrival flags, an optional image and PDF,
 * and a location turned into latitude and longitude. Page_Load fills the categories; when the
 * query string carries a nonzero Prd_Id, GetDetails loads that product and switches the form to
 * edit mode. btnSave_Click runs the validators, then SaveUpdateProduct checks the uploads, builds
 * the package list and calls Cls_Product.MasterProduct_Details. On a success reply it writes the
 * files under the reply's prefix. The nested Adress class geocodes an address through a web
 * request.
 */
using System;
using System.Data;
using System.Configuration; using System.Collections; using System.Web;
using System.Web.Security; using System.Web.UI; using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; using System.Web.UI.HtmlControls;
using System.Xml;
using System.IO;
using System.Net;

public partial class Admin_Product : System.Web.UI.Page
{
    /// <summary>
    /// Holds an address and the coordinates that GeoCode fills in. Address must be set before
    /// GeoCode is called.
    /// </summary>
    public class Adress
    {
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Address { get; set; }
        public void GeoCode()
        {
            StreamReader stream = null;
            // The address is URL-encoded into the query of the public Google Maps geocoding XML
            // service.
            string uri = string.Format("http://maps.googleapis.com/maps/api/geocode/xml?address={0}&sensor=false", HttpUtility.UrlEncode(Address));
            WebClient client = new WebClient();
            // A failed request is thrown again as a new exception whose message is a fixed prefix
            // plus the original message.
            try
            {
                stream = new StreamReader(client.OpenRead(uri));
            }
            catch (Exception ex)
            {
                throw (new Exception("The Error Occured" + ex.Message));
            }

            try
            {

                XmlTextReader reader = new XmlTextReader(stream);
                // With no resolver, the reader won't fetch external resources that the XML refers
                // to.
                reader.XmlResolver = null;
                // These flags keep only the first lat and the first lng element. Closing tags have
                // the same name, so the flags also stop them from being read again.
                bool GCode = false;
                bool GCode1 = false;
                while (reader.Read())
                {
                    // Moves back to the element if the reader sits on an attribute, so the switch
                    // matches on the element's name.
                    reader.MoveToElement();
                    switch (reader.Name)
                    {

                        case "lat":

                            if (!GCode)
                            {
                                // Read steps into the text node inside the element, whose Value is
                                // the coordinate as a string.
                                reader.Read();
                                Latitude = reader.Value;
                                GCode = true;
                            }

                            break;

                        case "lng":

                            if (!GCode1)
                            {
                                reader.Read();
                                Longitude = reader.Value;

                                GCode1 = true;
                            }

                            break;

                    }
                }

            }
            catch (Exception ex)
            {
                throw (new Exception("An Error Occured" + ex.Message));
            }

        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a logged-in user the browser is sent to the login page.
        if (Session["UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
        // The lists are filled only on first load. On postbacks the selected values come from view
        // state.
        if (!IsPostBack)
        {
            FillCategory();
            // A missing Prd_Id, or "0", leaves the form blank for a new product.
            if (Request.QueryString.Count > 0)
            {
                string Prd_Id = Request.QueryString["Prd_Id"];
                if (Prd_Id != null && Prd_Id != "0")
                {
                    GetDetails(Prd_Id);
                }
            }
        }
    }

    private void GetDetails(string Prd_Id)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Product Product_Obj = new Cls_Product();
            // Only the id and the SELECTID mode matter here. The numeric slots get "0" and the
            // rest get empty strings.
            ds = Product_Obj.MasterProduct_Details(Prd_Id, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "0", "0", "0", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "SELECTID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                btnSave.Text = "Update";
                btnClear.Text = "Cancel";
                // hdnPrd_Id keeps the id for the later UPDATE. The button texts switch the page to
                // edit mode, where Cancel returns to ProductHistory.aspx.
                hdnPrd_Id.Value = Prd_Id;
                ddlCategory.SelectedValue = ds.Tables[0].Rows[0]["C_Id"].ToString();
                // The category is locked while editing.
                ddlCategory.Enabled = false;
                // Subcategories for this category must be loaded first, so the stored SC_Id is
                // among the items when it is selected.
                FillSubCategory(ddlCategory.SelectedValue);
                ddlSubCategory.SelectedValue = ds.Tables[0].Rows[0]["SC_Id"].ToString();
                txtProductName.Text = ds.Tables[0].Rows[0]["ProductName"].ToString();
                txtDescription.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                txtLocation.Text = ds.Tables[0].Rows[0]["Location"].ToString();
                string pack = ds.Tables[0].Rows[0]["Packages"].ToString();
                // Packages is a comma list of check box names in the form SaveUpdateProduct
                // builds. Its parts drive the loop below.
                string[] pa = pack.Split(',');
                txtMinQty.Text = ds.Tables[0].Rows[0]["MinQuantity"].ToString();
                txtBasicPrice.Text = ds.Tables[0].Rows[0]["BasicPrice"].ToString();
                txtBarrelCost.Text = ds.Tables[0].Rows[0]["BarrelCost"].ToString();
                txtCGST.Text = ds.Tables[0].Rows[0]["CGST"].ToString();
                txtSGST.Text = ds.Tables[0].Rows[0]["SGST"].ToString();
                txtIGST.Text = ds.Tables[0].Rows[0]["IGST"].ToString();

                // InStock is compared with "Yes" and NewArrival with "True". Saving sends "1" or
                // "0" for both.
                string status = ds.Tables[0].Rows[0]["InStock"].ToString();
                string new_arrival = ds.Tables[0].Rows[0]["NewArrival"].ToString();

                if (txtLocation.Text != "")
                {
                    trLocation.Visible = true;
                }
                if(status=="Yes")
                {
                    chk_stock.Checked = true;
                }
                else
                {
                    chk_stock.Checked = false;
                }

                if (new_arrival == "True")
                {
                    ChkNewArrival.Checked = true;
                }
                else
                {
                    ChkNewArrival.Checked = false;
                }

                // All package boxes are cleared first, so only names in the stored list end up
                // checked. For example, "ChkBarrel,chkKG" checks exactly ChkBarrel and chkKG. An
                // empty part left by a trailing comma matches nothing.
                chkKG.Checked = false; Chk5ltr.Checked = false; Chk20ltr.Checked = false; Chk35ltr.Checked = false; ChkBarrel.Checked = false; ChkBulk.Checked = false; ChkUnit.Checked = false;
                for (int i = 0; i < pa.Length; i++)
                {
                    if (pa[i] == "chkKG")
                    {
                        chkKG.Checked = true;
                    }
                    if (pa[i] == "Chk5ltr")
                    {
                        Chk5ltr.Checked = true;
                    }
                    if (pa[i] == "Chk20ltr")
                    {
                        Chk20ltr.Checked = true;
                    }
                    if (pa[i] == "Chk35ltr")
                    {
                        Chk35ltr.Checked = true;
                    }
                    if (pa[i] == "ChkBarrel")
                    {
                        ChkBarrel.Checked = true;
                    }
                    if (pa[i] == "ChkBulk")
                    {
                        ChkBulk.Checked = true;
                    }
                    if (pa[i] == "ChkUnit")
                    {
                        ChkUnit.Checked = true;
                    }

                }

                // The preview and its link appear only when an image name is stored, and both use
                // the Thumb copy.
                if (ds.Tables[0].Rows[0]["Prd_Image"].ToString() != "")
                {
                    img.Visible = true;
                    img.ImageUrl = "~/UploadImages/ProductImages/Thumb/" + ds.Tables[0].Rows[0]["Prd_Image"].ToString();
                    hl1.Text = ds.Tables[0].Rows[0]["Prd_Image"].ToString();
                    hl1.NavigateUrl = "~/UploadImages/ProductImages/Thumb/" + ds.Tables[0].Rows[0]["Prd_Image"].ToString();
                }
                if (ds.Tables[0].Rows[0]["ProductPDF"].ToString() != "")
                {
                    hl2.Text = ds.Tables[0].Rows[0]["ProductPDF"].ToString();
                    // The PDF link points into UploadPDF/ProductFile, where SaveUpdateProduct
                    // writes the file.
                    hl2.NavigateUrl = "~/UploadPDF/ProductFile/" + ds.Tables[0].Rows[0]["ProductPDF"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
    private void FillCategory()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category Category_Obj = new Cls_Category();
            // SELECTDDL returns the rows that bind CategoryName as text and C_Id as value.
            ds = Category_Obj.Category_Details(string.Empty, string.Empty, "SELECTDDL");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCategory.DataSource = ds.Tables[0];
                ddlCategory.DataTextField = "CategoryName";
                ddlCategory.DataValueField = "C_Id";
                ddlCategory.DataBind();
            }
            // The "--Select--" item with value 0 is always added at index 0, even when there are
            // no categories. Other handlers treat index 0 as no choice.
            ddlCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlCategory.SelectedIndex = 0;
            ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlSubCategory.SelectedIndex = 0;
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Index 0 is the placeholder. Choosing it resets the subcategories to the placeholder
            // alone instead of querying.
            if (ddlCategory.SelectedIndex != 0)
            {
                FillSubCategory(ddlCategory.SelectedValue);
            }
            else
            {
                ddlSubCategory.Items.Clear();
                ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
            }
            // Only the category values "1" and "7" show the location row; any other value hides
            // it.
            if (ddlCategory.SelectedValue == "1" || ddlCategory.SelectedValue == "7")
            {
                trLocation.Visible = true;
            }
            else
            {
                trLocation.Visible = false;
            }
        }
        catch (Exception)
        { }
    }
    private void FillSubCategory(String C_Id)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category Category_Obj = new Cls_Category();
            // SELECTID with a category id returns that category's subcategories, with
            // SubCategoryName as text and SC_Id as value.
            ds = Category_Obj.Category_Details(C_Id, string.Empty, "SELECTID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlSubCategory.DataSource = ds.Tables[0];
                ddlSubCategory.DataTextField = "SubCategoryName";
                ddlSubCategory.DataValueField = "SC_Id";
                ddlSubCategory.DataBind();
            }
            else
            {
                // Binding an empty string yields no items. This clears the previous category's
                // subcategories before the placeholder goes in.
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
    protected void btnClear_Click(object sender, EventArgs e)
    {
        // In edit mode this button leaves for the history page; otherwise it clears the form.
        if (btnClear.Text == "Cancel")
        {
            Response.Redirect("ProductHistory.aspx");
        }
        else
        {
            ClearAll();
        }
    }

    /// <summary>
    /// Resets the lists, text fields and check boxes. It leaves the button texts, hdnPrd_Id, the
    /// file links and the image preview as they are.
    /// </summary>
    public void ClearAll()
    {
        ddlCategory.SelectedIndex = 0;
        ddlSubCategory.DataSource = string.Empty;
        ddlSubCategory.DataBind();
        ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
        ddlSubCategory.SelectedIndex = 0;
        txtProductName.Text = txtDescription.Text = txtLocation.Text = txtMinQty.Text = txtBasicPrice.Text = txtBarrelCost.Text = txtCGST.Text = txtSGST.Text = txtIGST.Text = "";
        chkKG.Checked = Chk5ltr.Checked = Chk20ltr.Checked = Chk35ltr.Checked = ChkBarrel.Checked = ChkBulk.Checked = ChkUnit.Checked = chk_stock.Checked = false;
        ChkNewArrival.Checked = false;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // IsValid reflects the page's validators, including CheckValidate. The page runs them
        // before the click handler of a button that causes validation.
        if (IsValid)
        {
            if (btnSave.Text == "Save")
            {
                SaveUpdateProduct(string.Empty, "INSERT");
            }
            else
            {
                SaveUpdateProduct(hdnPrd_Id.Value, "UPDATE");
            }
        }
        else
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SuccessPopUp", "alert('Invalid..')", true);
        }
    }

        private void SaveUpdateProduct(string id, string mode)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Product Product_Obj = new Cls_Product();
            ClsCommon CommonCls = new ClsCommon();
            string extension = string.Empty;
            string pdfextension = string.Empty;

            string OriginalFileName = "";
            string OriginalPDFFileName = "";
            if (FU_IMG.HasFile)
            {
                string fileName = FU_IMG.PostedFile.FileName;
                if (fileName != string.Empty)
                {


                    // Spaces in the uploaded name become underscores. For example, "my photo.JPG"
                    // gives my_photo.JPG with extension .jpg. The cleaned name is what is stored
                    // and used on disk.
                    OriginalFileName = System.IO.Path.GetFileName(fileName);
                    OriginalFileName = OriginalFileName.Replace(" ", "_");
                    extension = System.IO.Path.GetExtension(OriginalFileName).ToLower();
                    if (extension != ".jpg" && extension != ".png" && extension != ".gif" && extension != ".jpeg" && extension != ".bmp")
                    {
                        extension = "wrong";
                    }
                }
            }

            if (FU_PDF.HasFile)
            {
                string fileName = FU_PDF.PostedFile.FileName;
                if (fileName != string.Empty)
                {
                    OriginalPDFFileName = System.IO.Path.GetFileName(fileName);
                    OriginalPDFFileName = OriginalPDFFileName.Replace(" ", "_");
                    pdfextension = System.IO.Path.GetExtension(OriginalPDFFileName).ToLower();
                    if (pdfextension != ".pdf" && extension != ".PDF")
                    {
                        pdfextension = "wrong";
                    }
                }
            }

            // A rejected image or PDF stops the save with an alert. The image is checked first.
            if (extension == "wrong")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "clientScript", "alert('Upload Image in given format!!')", true);
            }
            else if (pdfextension == "wrong")
            {

                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "clientScript", "alert('Upload File in given format!!')", true);

            }
            else
            {
                // Each checked box name is put in front of the list built so far, so chkKG and
                // ChkBarrel give "ChkBarrel,chkKG". If chkKG is unchecked, the first name added
                // keeps a trailing comma, so Chk5ltr alone gives "Chk5ltr,".
                string Package = string.Empty;
                if (chkKG.Checked)
                {
                    Package = "chkKG";
                }
                if (Chk5ltr.Checked)
                {
                    Package = "Chk5ltr" + "," + Package;
                }
                if (Chk20ltr.Checked)
                {
                    Package = "Chk20ltr" + "," + Package;
                }
                if (Chk35ltr.Checked)
                {
                    Package = "Chk35ltr" + "," + Package;
                }
                if (ChkBarrel.Checked)
                {
                    Package = "ChkBarrel" + "," + Package;
                }
                if (ChkBulk.Checked)
                {
                    Package = "ChkBulk" + "," + Package;
                }
                if (ChkUnit.Checked)
                {
                    Package = "ChkUnit" + "," + Package;
                }

                // The stock and new-arrival flags go to the database as "1" or "0".
                string InStock;
                if (chk_stock.Checked)
                {
                    InStock = "1";
                }
                else
                {
                    InStock = "0";
                }
                string NewArrival;
                if (ChkNewArrival.Checked)
                {
                    NewArrival = "1";
                }
                else
                {
                    NewArrival = "0";
                }

                // When nothing new is uploaded, the stored file's extension is taken from the link
                // text, as on the news page.
                if (FU_IMG.PostedFile.FileName == "" && hl1.Text != "")
                {
                    extension = System.IO.Path.GetExtension(hl1.Text).ToLower();
                }
                if (FU_PDF.PostedFile.FileName == "" && hl2.Text != "")
                {
                    pdfextension = System.IO.Path.GetExtension(hl2.Text).ToLower();
                }
                
                string latlng1 = string.Empty;
                string latlng2 = string.Empty;
                // Coordinates are looked up only for a non-empty location. The first two entries
                // of GetLatLong's result become latlng1 and latlng2; otherwise both stay empty.
                if(txtLocation.Text!="")
                {
                    string[] latlng = CommonCls.GetLatLong(txtLocation.Text);
                    latlng1 = latlng[0].ToString();
                    latlng2 = latlng[1].ToString();
                }
                // Arguments are positional and must follow MasterProduct_Details' order, with the
                // session user id and the mode last.
                ds = Product_Obj.MasterProduct_Details(id, ddlCategory.SelectedValue, ddlSubCategory.SelectedValue, txtProductName.Text.Trim(), txtDescription.Text, txtLocation.Text, Package, txtMinQty.Text, txtBasicPrice.Text, txtBarrelCost.Text, txtCGST.Text, txtSGST.Text, txtIGST.Text, InStock, OriginalFileName, OriginalPDFFileName, NewArrival, latlng1, latlng2, Session["UserId"].ToString(), mode);

                // The reply has the form success~message~prefix. The prefix goes before the
                // cleaned file name on disk, so prefix 12 and my_photo.jpg give 12my_photo.jpg.
                string[] strvalueData = ds.Tables[0].Rows[0][0].ToString().Split('~');
                if (strvalueData[0] == "success")
                {
                    // The full image is saved before the thumbnails because both thumbnails are
                    // made from the file on disk.
                    if (FU_IMG.HasFile)
                    {
                        string photolink = string.Empty;
                        string midThumb = string.Empty;
                        string thumblink = string.Empty;
                        photolink = "~/UploadImages/ProductImages/" + strvalueData[2] + OriginalFileName;
                        thumblink = "~/UploadImages/ProductImages/Thumb/" + strvalueData[2] + OriginalFileName;
                        midThumb = "~/UploadImages/ProductImages/MidThumb/" + strvalueData[2] + OriginalFileName;

                        FU_IMG.SaveAs(Server.MapPath(photolink));

                        System.Drawing.Bitmap myThumbnail = ImageController.CreateThumbnail(Server.MapPath(photolink));
                        using (myThumbnail)
                        {
                            myThumbnail.Save(Server.MapPath(thumblink));
                        }

                        System.Drawing.Bitmap myThumbnail2 = ImageController.CreateSmallThumbnail(Server.MapPath(photolink));

                        using (myThumbnail2)
                        {
                            myThumbnail2.Save(Server.MapPath(midThumb));
                        }
                    }
                    if (FU_PDF.HasFile)
                    {
                        string pdflink = string.Empty;
                        pdflink = "~/UploadPDF/ProductFile/" + strvalueData[2] + OriginalPDFFileName;
                        // The PDF is written only after a success reply, under the same prefix as
                        // the image.
                        FU_PDF.SaveAs(Server.MapPath(pdflink));
                    }
                    // The form is cleared before the message. The button text is still read
                    // afterwards, which works because ClearAll leaves it as it is.
                    ClearAll();
                    if (btnSave.Text == "Save")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "SuccessPopUp", "alert('" + strvalueData[1] + "');", true);
                    }
                    else
                    {
                        // After an update, the alert is followed by sending the parent window to
                        // ProductHistory.aspx with the page number from Session["pageNumber"].
                        // That session value must be set, or ToString throws.
                        string pageid = Session["pageNumber"].ToString();
                        ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "anything", "alert('" + strvalueData[1] + "');window.parent.location='ProductHistory.aspx?pgid=" + pageid + "';", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "WrongPopUp", "alert('" + strvalueData[0] + "');", true);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors here go to the caller instead of showing as an alert.
            throw (ex);
        }

    }



    /// <summary>
    /// Server-side check that at least one package box is ticked. It starts invalid, and any
    /// checked box makes it valid.
    /// </summary>
    protected void CheckValidate(object source, ServerValidateEventArgs args)
    {
        args.IsValid = false;
        if (chkKG.Checked)
        {
            args.IsValid = true;
        }
        if (Chk5ltr.Checked)
        {
            args.IsValid = true;
        }
        if (Chk20ltr.Checked)
        {
            args.IsValid = true;
        }
        if (Chk35ltr.Checked)
        {
            args.IsValid = true;
        }
        if (ChkBarrel.Checked)
        {
            args.IsValid = true;
        }
        if (ChkBulk.Checked)
        {
            args.IsValid = true;
        }
        if (ChkUnit.Checked)
        {
            args.IsValid = true;
        }
    }
  
}
