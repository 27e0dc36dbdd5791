-- Procedures of the mobile app's orders and invoices.

-- Proc_SaveOrderDetails (Insert): the order with its lines (@Pid, @Qty, @Price in step). A product
-- id that does not exist fails the whole call.
create function proc_saveorderdetails(id text default null, name text default null, address text default null,
    contactno text default null, emailid text default null, "desc" text default null, modifiedby text default null,
    city text default null, zip text default null, cur_type text default null, state text default null,
    lname text default null, bdname text default null, bdlname text default null, bdaddress text default null,
    bdcontactno text default null, bdemailid text default null, bdcity text default null, bdzip text default null,
    bddesc text default null, bdstate text default null, paymode text default null, grandtotal text default null,
    gatewayresponse text default null, paymentstatus text default null, pid text default null, qty text default null,
    price text default null, shippingcharge text default null, country text default null,
    altercontactno text default null, discount text default null, paymentwise text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c1 refcursor; c2 refcursor; c3 refcursor; o client_order;
begin
    if mode <> 'Insert' then
        return;
    end if;
    insert into client_order (oname, olname, oaddress, ocontactno, oemailid, ocity, ozip, ostate, cur_type, odesc,
        bd_name, bd_lname, bd_address, bd_contactno, bd_emailid, bd_city, bd_zip, bd_state, bd_desc, paymode,
        grandtotal, gatewayresponse, paymentstatus, shippingcharge, country, altercontactno, discount, paymentwise)
    values (name, lname, address, contactno, emailid, city, zip, state, cur_type, "desc", bdname, bdlname, bdaddress,
        bdcontactno, bdemailid, bdcity, bdzip, bdstate, bddesc, paymode, grandtotal, gatewayresponse, paymentstatus,
        shippingcharge, country, altercontactno, discount, paymentwise)
    returning * into o;
    update client_order k set order_code = 'ORD' || lpad(o.oid::text, 6, '0') where k.oid = o.oid returning * into o;
    insert into client_order_line (oid, prd_id, qty, price)
        select o.oid, p.v::int, q.v::numeric, r.v::numeric
        from unnest(string_to_array(pid, ',')) with ordinality p(v, n)
        join unnest(string_to_array(qty, ',')) with ordinality q(v, n) on q.n = p.n
        join unnest(string_to_array(price, ',')) with ordinality r(v, n) on r.n = p.n;
    open c1 for select array_to_string(array['success', 'Order Saved Successfully', o.oid::text, o.order_code,
            to_char(o.order_date, 'DD/MM/YYYY'), o.paymode, o.oname, o.oaddress, o.ocontactno, o.oemailid, o.ostate,
            o.ocity, o.ozip, o.bd_name, o.bd_address, o.bd_contactno, o.bd_emailid, o.bd_state, o.bd_city, o.bd_zip,
            o.shippingcharge, o.country, o.altercontactno, o.discount], '~', '') as "Result";
    return next c1;
    open c2 for select p.productname as "ProductName", l.qty::text as "quantity", l.price::text as "PPrice",
            (l.qty * l.price)::text as "total"
        from client_order_line l join product p on p.prd_id = l.prd_id where l.oid = o.oid;
    return next c2;
    open c3 for select o.ocontactno as "OContactNo", o.oemailid as "OEmailId", o.oname as "OName", o.olname as "OLname",
            o.ostate as "S_Name", o.ocity as "CITY", o.oaddress as "OAddress", o.ozip as "OZip", o.bd_name as "O_BDName",
            o.bd_lname as "O_BDLName", o.bd_address as "O_BDAddress", o.bd_state as "del_S_Name", o.bd_city as "Del_CITY",
            o.bd_zip as "O_BDZip", o.shippingcharge as "ShippingCharge", o.country as "Country",
            o.altercontactno as "AlterContactNo", o.discount as "discount", o.grandtotal as "grandtotal";
    return next c3;
end $$;

-- TR_Transaction_Response (INSERT): the gateway's fields, in the order the caller sends them.
create function tr_transaction_response(pesponse_id text default null, oid text default null,
    order_id text default null, tracking_id text default null, bank_ref_no text default null,
    order_status text default null, failure_message text default null, payment_mode text default null,
    card_name text default null, status_code text default null, status_message text default null,
    currency text default null, amount text default null, billing_name text default null,
    billing_address text default null, billing_city text default null, billing_state text default null,
    billing_zip text default null, billing_country text default null, billing_tel text default null,
    billing_email text default null, delivery_name text default null, delivery_address text default null,
    delivery_city text default null, delivery_state text default null, delivery_zip text default null,
    delivery_country text default null, delivery_tel text default null, merchant_param1 text default null,
    merchant_param2 text default null, merchant_param3 text default null, merchant_param4 text default null,
    merchant_param5 text default null, vault text default null, offer_type text default null,
    offer_code text default null, discount_value text default null, mer_amount text default null,
    eci_value text default null, retry text default null, response_code text default null,
    billing_notes text default null, trans_date text default null, bin_country text default null,
    orderwise text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor;
begin
    if mode = 'INSERT' then
        insert into transaction_response (pesponse_id, oid, fields, orderwise) values (pesponse_id, oid::int,
            array[order_id, tracking_id, bank_ref_no, order_status, failure_message, payment_mode, card_name,
                status_code, status_message, currency, amount, billing_name, billing_address, billing_city,
                billing_state, billing_zip, billing_country, billing_tel, billing_email, delivery_name,
                delivery_address, delivery_city, delivery_state, delivery_zip, delivery_country, delivery_tel,
                merchant_param1, merchant_param2, merchant_param3, merchant_param4, merchant_param5, vault,
                offer_type, offer_code, discount_value, mer_amount, eci_value, retry, response_code,
                billing_notes, trans_date, bin_country], orderwise);
        open c for select 'success' as "Result";
    end if;
    return next c;
end $$;

-- PRODUCT_DETAILS (UpdateClientOrderList): @ID order id, @Parem1 gateway status, @Parem2 "0" paid
-- or "1" not, @Parem3 the gateway's order id.
create function product_details(id text default null, parem1 text default null, parem2 text default null,
    parem3 text default null, parem4 text default null, parem5 text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor;
begin
    if mode = 'UpdateClientOrderList' then
        update client_order o set gateway_status = parem1, paid = parem2 = '0', gateway_order_id = parem3
            where o.oid = id::int;
        open c for select 'success' as "Result";
    end if;
    return next c;
end $$;

-- Invoice_SaveOrderDetails (Insert): the invoice with its lines (@Pid, @Qty, @Price, @I_CGST,
-- @I_SGST, @I_Total in step). A product id that does not exist fails the whole call.
create function invoice_saveorderdetails(invoice_id text default null, customer_name text default null,
    shipping_address text default null, billing_address text default null, email_id text default null,
    customer_gstno text default null, placeofsupply text default null, taxable_amount text default null,
    total_tax text default null, transport_charge text default null, invoice_total text default null,
    pid text default null, qty text default null, price text default null, i_cgst text default null,
    i_sgst text default null, i_total text default null, modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c1 refcursor; c2 refcursor; c3 refcursor; v invoice;
begin
    if mode <> 'Insert' then
        return;
    end if;
    insert into invoice (customer_name, shipping_address, billing_address, email_id, customer_gstno, placeofsupply,
        taxable_amount, total_tax, transport_charge, invoice_total)
    values (customer_name, shipping_address, billing_address, email_id, customer_gstno, placeofsupply,
        taxable_amount, total_tax, transport_charge, invoice_total)
    returning * into v;
    update invoice k set invoice_code = 'INV' || lpad(v.invoice_id::text, 6, '0') where k.invoice_id = v.invoice_id returning * into v;
    insert into invoice_line (invoice_id, prd_id, qty, price, i_cgst, i_sgst, i_total)
        select v.invoice_id, p.v::int, q.v::numeric, r.v::numeric, a.v::numeric, b.v::numeric, t.v::numeric
        from unnest(string_to_array(pid, ',')) with ordinality p(v, n)
        join unnest(string_to_array(qty, ',')) with ordinality q(v, n) on q.n = p.n
        join unnest(string_to_array(price, ',')) with ordinality r(v, n) on r.n = p.n
        join unnest(string_to_array(i_cgst, ',')) with ordinality a(v, n) on a.n = p.n
        join unnest(string_to_array(i_sgst, ',')) with ordinality b(v, n) on b.n = p.n
        join unnest(string_to_array(i_total, ',')) with ordinality t(v, n) on t.n = p.n;
    open c1 for select array_to_string(array['success', 'Invoice Saved Successfully', v.invoice_id::text, v.invoice_code,
            to_char(v.invoice_date, 'DD/MM/YYYY'), v.customer_name, v.shipping_address, v.billing_address, v.email_id,
            v.customer_gstno, v.placeofsupply, v.taxable_amount, v.total_tax, v.transport_charge, v.invoice_total], '~', '') as "Result";
    return next c1;
    open c2 for select p.productname as "ProductName", l.qty::text as "quantity", l.price::text as "PPrice",
            l.i_cgst::text as "I_CGST", l.i_sgst::text as "I_SGST", l.i_total::text as "I_Total"
        from invoice_line l join product p on p.prd_id = l.prd_id where l.invoice_id = v.invoice_id;
    return next c2;
    open c3 for select v.customer_name as "customer_name", v.shipping_address as "shipping_address",
            v.billing_address as "billing_address", v.email_id as "Email_Id", v.customer_gstno as "customer_GSTNo",
            v.placeofsupply as "Placeofsupply", v.taxable_amount as "Taxable_Amount", v.total_tax as "Total_tax",
            v.transport_charge as "Transport_charge", v.invoice_total as "Invoice_Total";
    return next c3;
end $$;
