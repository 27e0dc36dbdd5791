/*
 * Exercises the order, invoice and enquiry calls of the JSON service, checking the reply and then
 * the database rows and the mails they produce. Products saves two products through the admin form
 * and returns their ids, which Order posts as a comma list. Quantities and prices are matched to
 * those ids by position. Gateway builds the gateway reply string, whose fields are checked after
 * being stored as a numbered array.
 */
using Xunit;

public class OrderServiceTests
{
    readonly Site app = new();

    /// <summary>Two products saved through the admin form; their ids and names.</summary>
    static (string[] ids, string[] names) Products()
    {
        var site = Site.Admin();
        var names = new[] { Site.Unique("Primer"), Site.Unique("Sealant") };
        foreach (var n in names) ProductTests.Save(site.Get("Admin/Product.aspx"), n, "5", new[] { "ChkUnit" }, newArrival: false);
        return (names.Select(n => Site.Sql($"select prd_id from product where productname = '{n}'")).ToArray(), names);
    }

    /// <summary>
    /// After the four named keys come f4 to f43, since Range(4, 40) yields 40 numbers, for 44
    /// fields in all. Counting from 1, fields[1] is GW77, fields[4] is the status, and from
    /// fields[5] on, fields[k] holds v(k-1), so fields[42] is v41.
    /// </summary>
    static string Gateway(string status) =>
        "order_id=GW77&tracking_id=T1&bank_ref_no=B1&order_status=" + status + "&"
        + string.Join("&", Enumerable.Range(4, 40).Select(i => $"f{i}=v{i}"));

    /// <summary>
    /// Billing and delivery details are fixed; the payment method, email, product ids and status
    /// vary. Quantity "2,3" and price "250.5,200" pair with the ids in order, and a given gateway
    /// string replaces the built one.
    /// </summary>
    System.Text.Json.JsonElement[] Order(string method, string email, string productIds, string status, string gateway = null) =>
        AccountServiceTests.Result(app.Json("SaveOrderDetails", new()
        {
            ["Firstname"] = "Ravi", ["lastname"] = "Shah", ["Address"] = "12 Canal Road", ["Phone"] = "9811111111", ["EmailId"] = email,
            ["State"] = "Gujarat", ["City"] = "Surat", ["Zip"] = "395001", ["Currency"] = "0", ["deliveryfname"] = "Mira",
            ["deliverylname"] = "Shah", ["deliveryaddress"] = "4 Port Lane", ["deliveryphone"] = "9822222222",
            ["deliveryemail"] = email, ["deliverystate"] = "Maharashtra", ["deliverycity"] = "Pune", ["deliveryzip"] = "411001",
            ["Comment"] = "Ring first", ["paymentmethod"] = method, ["grandtotal"] = "1102", ["gatewayresponse"] = gateway ?? Gateway(status),
            ["paymentstatus"] = status, ["Productid"] = productIds, ["Quantity"] = "2,3", ["Price"] = "250.5,200",
            ["ShippingCharge"] = "50", ["Country"] = "India", ["AlterContactNo"] = "9833333333", ["discount"] = "0",
        }));

    [Fact]
    public void PaidAndUnpaidOrdersAreStoredAndMailed()
    {
        var (ids, names) = Products();
        string email = Site.Unique("ravi") + "@buyer.example";
        var result = Order("1", email, string.Join(",", ids), "Success")[0];
        string code = result.GetProperty("orderid").GetString();
        // The date must be today's in dd/MM/yyyy. shippingName is expected to hold the Firstname
        // value, while billingName and billingAddress hold the delivery values.
        Assert.Equal(("success", DateTime.Now.ToString("dd/MM/yyyy"), "Ravi", "Mira", "4 Port Lane", "India"), (result.GetProperty("success").GetString(),
            result.GetProperty("date").GetString(), result.GetProperty("shippingName").GetString(), result.GetProperty("billingName").GetString(),
            result.GetProperty("billingAddress").GetString(), result.GetProperty("Country").GetString()));
        string oid = Site.Sql($"select oid from client_order where order_code = '{code}'");
        // Expected: paid is t, the status is Success, the gateway order id is v10 (fields[11]),
        // and there are two lines, one per product.
        Assert.Equal("t|Success|v10|2", Site.Sql($"select paid, gateway_status, gateway_order_id, (select count(*) from client_order_line l where l.oid = o.oid) from client_order o where oid = {oid}"));
        Assert.Equal("GW77|Success|v41", Site.Sql($"select fields[1], fields[4], fields[42] from transaction_response where oid = {oid}"));
        var admin = Assert.Single(Site.MailsTo("orders@shop.example"), m => m.Contains("Order Id:-  " + code));
        Assert.Contains(names[0], admin);
        // 501.00 is the first product's line total: 2 × 250.5.
        Assert.Contains("501.00", admin);
        string client = Assert.Single(Site.MailsTo(email));
        Assert.Contains(names[1], client);
        // No placeholder of the #word# form may be left in the client's mail.
        Assert.DoesNotMatch("#\\w+#", client);

        // Method "2" with a Failure status stores the order unpaid.
        code = Order("2", email, string.Join(",", ids), "Failure")[0].GetProperty("orderid").GetString();
        Assert.Equal("f|Failure", Site.Sql($"select paid, gateway_status from client_order where order_code = '{code}'"));

        // A short gateway string with an empty paymentstatus: the stored status Aborted and the
        // order id GW78 come from the gateway fields.
        code = Order("1", email, string.Join(",", ids), "", "order_id=GW78&tracking_id=T2&bank_ref_no=B2&order_status=Aborted")[0].GetProperty("orderid").GetString();
        Assert.Equal("f|Aborted|GW78", Site.Sql($"select paid, gateway_status, (select fields[1] from transaction_response t where t.oid = o.oid) from client_order o where order_code = '{code}'"));
    }

    [Fact]
    public void UnknownPaymentMethodOrProductStoresNothing()
    {
        var (ids, _) = Products();
        string before = Site.Sql("select count(*) from client_order");
        // Method "3" gives an empty Result array, while an unknown product id gives success "-1";
        // neither adds an order row.
        Assert.Empty(Order("3", "x@buyer.example", string.Join(",", ids), "Success"));
        Assert.Equal("-1", Order("1", "x@buyer.example", ids[0] + ",999999", "Success")[0].GetProperty("success").GetString());
        Assert.Equal(before, Site.Sql("select count(*) from client_order"));
    }

    [Fact]
    public void InvoiceIsStoredMailedAndFiled()
    {
        var (ids, names) = Products();
        string email = Site.Unique("acct") + "@buyer.example";
        // Numbers: taxable 2 × 250.5 + 3 × 200 = 1101. Tax 45.09 + 45.09 + 54 + 54 = 198.18. Total
        // 1101 + 198.18 + 50 = 1349.18. Line totals are 501 + 90.18 = 591.18 and 600 + 108 = 708.
        var result = AccountServiceTests.Result(app.Json("SaveInvoiceOrderDetails", new()
        {
            ["customer_name"] = "Ravi Shah", ["shipping_address"] = "4 Port Lane", ["billing_address"] = "12 Canal Road",
            ["Email_Id"] = email, ["customer_GSTNo"] = "24AAACR", ["Placeofsupply"] = "Gujarat", ["Taxable_Amount"] = "1101",
            ["Total_tax"] = "198.18", ["Transport_charge"] = "50", ["Invoice_Total"] = "1349.18", ["Pid"] = string.Join(",", ids),
            ["Qty"] = "2,3", ["Price"] = "250.5,200", ["I_CGST"] = "45.09,54", ["I_SGST"] = "45.09,54", ["I_Total"] = "591.18,708",
        }))[0];
        string code = result.GetProperty("Invoiceid").GetString();
        Assert.Equal(("success", "1349.18", "24AAACR"), (result.GetProperty("success").GetString(),
            result.GetProperty("Invoice_Total").GetString(), result.GetProperty("customer_GSTNo").GetString()));
        Assert.Equal("Ravi Shah|2", Site.Sql($"select customer_name, (select count(*) from invoice_line l where l.invoice_id = i.invoice_id) from invoice i where invoice_code = '{code}'"));
        Assert.Contains(names[1], Assert.Single(Site.MailsTo("orders@shop.example"), m => m.Contains("Invoice Id:-  " + code)));
        Assert.Contains("591.18", Assert.Single(Site.MailsTo(email)));
        // A folder named by the invoice code must exist under Invoice.
        Assert.True(Directory.Exists(Path.Combine(Site.WebDir, "Invoice", code)));
    }

    [Fact]
    public void EnquiryIsMailedAndThanked()
    {
        string email = Site.Unique("lead") + "@buyer.example";
        // The name holds & and the enquiry holds angle brackets, so the mails must show them
        // HTML-escaped; the email inside the enquiry ties the admin mail to this test.
        var send = (string to) => AccountServiceTests.Result(app.Json("SendEnquiryMail", new()
            { ["Name"] = "Lead & Co", ["Address"] = "Ring Road", ["MobileNo"] = "98444", ["EmailId"] = to, ["Enquiry"] = "Need <40> drums " + email }))[0]
            .GetProperty("success").GetString();
        Assert.Equal("1", send(email));
        Assert.Single(Site.MailsTo("orders@shop.example"), m => m.Contains("Enquiry: Need &lt;40&gt; drums " + email));
        Assert.Contains("Dear Lead &amp; Co,", Assert.Single(Site.MailsTo(email)));
        // A valid address yields "1" and an unusable one yields "0".
        Assert.Equal("0", send("not an address"));
    }
}
