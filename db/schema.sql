-- Tables and seed rows of the shop. The stored procedures live beside this file as PostgreSQL
-- functions of the same names and parameter names; each returns its result sets as refcursors.
create table master_user (
    uid serial primary key,
    uname text not null unique,
    upassword text not null,
    utype text,
    emailid text,
    modifiedby int
);
insert into master_user (uname, upassword, utype, emailid) values ('admin', 'admin@123', 'Admin', 'admin@shop.example');

create table state (state_id serial primary key, statename text not null);
insert into state (statename) values ('Gujarat'), ('Maharashtra'), ('Rajasthan'), ('Karnataka'), ('Tamil Nadu');

create table category (c_id serial primary key, categoryname text not null);
insert into category (categoryname) values ('Bitumen'), ('Emulsion'), ('Lubricants'), ('Greases'),
    ('Coolants'), ('Solvents'), ('Road Materials');

create table subcategory (sc_id serial primary key, c_id int not null references category,
    subcategoryname text not null, sc_description text, modifiedby int);

create table city (city_id serial primary key, state_id int not null references state, cityname text not null,
    transportpercent numeric, city_kilometer numeric, city_description text, modifiedby int);

create table tax (tax_id serial primary key, cgst numeric, sgst numeric, igst numeric, modifiedby int);

create table news_event (ne_id serial primary key, title text not null, imagename text not null default '',
    ne_date date, discription text, modifiedby int);

create table product (prd_id serial primary key, c_id int not null references category, sc_id int,
    productname text not null, description text, location text, packages text, minquantity text,
    basicprice numeric, barrelcost numeric, cgst numeric, sgst numeric, igst numeric,
    instock boolean not null default false, prd_image text not null default '', productpdf text not null default '',
    newarrival boolean not null default false, orderingno int, latitude double precision, longitude double precision,
    modifiedby int);

-- What every product list shows, for the admin grids and the app alike.
create view product_list as
    select p.prd_id as "Prd_Id", p.orderingno as "OrderingNo", p.productname as "ProductName",
        p.description as "Description", p.c_id as "C_Id", c.categoryname as "CategoryName", p.sc_id as "SC_Id",
        coalesce(s.subcategoryname, '') as "SubCategoryName", p.location as "Location", p.packages as "Packages",
        p.minquantity as "MinQuantity", p.basicprice as "BasicPrice", p.barrelcost as "BarrelCost",
        p.cgst as "CGST", p.sgst as "SGST", p.igst as "IGST",
        case when p.instock then 'Yes' else 'No' end as "InStock", p.newarrival as "NewArrival",
        p.prd_image as "Prd_Image", p.productpdf as "ProductPDF", p.latitude as "Latitude", p.longitude as "Longitude"
    from product p join category c on c.c_id = p.c_id left join subcategory s on s.sc_id = p.sc_id;

-- A comma list of ids, as the screens send it for a delete.
create function id_list(ids text) returns int[] language sql immutable as $$
    select coalesce(array_agg(x::int), '{}') from unnest(string_to_array(ids, ',')) x where trim(x) <> ''
$$;

-- '0', '' and NULL all mean "any".
create function any_id(v text) returns int language sql immutable as $$
    select case when coalesce(v, '') in ('', '0') then null else v::int end
$$;

-- The mobile app's accounts.
create table app_user (uid serial primary key, uname text not null, upassword text not null,
    emailid text not null unique, mobileno text, gstno text, uaddress text, ucity text, ustate text,
    utype text, daddress text);

-- Orders and invoices from the mobile app, and the payment gateway's answers.
create table client_order (oid serial primary key, order_code text, order_date timestamp not null default now(),
    oname text, olname text, oaddress text, ocontactno text, oemailid text, ocity text, ozip text, ostate text,
    cur_type text, odesc text, bd_name text, bd_lname text, bd_address text, bd_contactno text, bd_emailid text,
    bd_city text, bd_zip text, bd_state text, bd_desc text, paymode text, grandtotal text, gatewayresponse text,
    paymentstatus text, shippingcharge text, country text, altercontactno text, discount text, paymentwise text,
    gateway_status text, paid boolean not null default false, gateway_order_id text);
create table client_order_line (oid int not null references client_order, prd_id int not null references product,
    qty numeric not null, price numeric not null);
create table transaction_response (tr_id serial primary key, pesponse_id text, oid int references client_order,
    fields text[] not null, orderwise text);
create table invoice (invoice_id serial primary key, invoice_code text, invoice_date timestamp not null default now(),
    customer_name text, shipping_address text, billing_address text, email_id text, customer_gstno text,
    placeofsupply text, taxable_amount text, total_tax text, transport_charge text, invoice_total text);
create table invoice_line (invoice_id int not null references invoice, prd_id int not null references product,
    qty numeric not null, price numeric not null, i_cgst numeric, i_sgst numeric, i_total numeric);
