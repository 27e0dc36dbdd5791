-- Procedures of the catalogue: categories, subcategories, states, cities, tax, news and events,
-- products and the app's product lists. Each returns its result sets as refcursors, in order.

create function category_details(c_id text default null, categoryname text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor;
begin
    if mode = 'SELECTDDL' then
        open c for select k.c_id as "C_Id", k.categoryname as "CategoryName" from category k order by k.c_id;
    elsif mode = 'SELECTID' then
        open c for select s.sc_id as "SC_Id", s.subcategoryname as "SubCategoryName" from subcategory s
            where s.c_id = c_id::int order by s.subcategoryname;
    end if;
    return next c;
end $$;

create function sp_category_details(sc_id text default null, subcategoryname text default null,
    sc_description text default null, c_id text default null, modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor; msg text;
begin
    if mode = 'SELECT' then
        open c for select s.sc_id as "SC_Id", s.subcategoryname as "SubCategoryName", s.c_id as "C_Id",
                k.categoryname as "CategoryName"
            from subcategory s join category k on k.c_id = s.c_id
            where s.subcategoryname ilike '%' || coalesce(subcategoryname, '') || '%'
                and (any_id(c_id) is null or s.c_id = any_id(c_id))
            order by s.sc_id desc;
    elsif mode in ('INSERT', 'UPDATE') then
        if coalesce(subcategoryname, '') = '' or any_id(c_id) is null then
            msg := 'Please enter the Sub Category Name and select a Category';
        elsif exists (select 1 from subcategory s where s.c_id = c_id::int and lower(s.subcategoryname) = lower(subcategoryname)
                and s.sc_id is distinct from sc_id::int) then
            msg := 'Sub Category already exists';
        elsif mode = 'INSERT' then
            insert into subcategory (c_id, subcategoryname, modifiedby) values (c_id::int, subcategoryname, modifiedby::int);
            msg := 'success~Sub Category Saved Successfully';
        else
            update subcategory s set c_id = c_id::int, subcategoryname = subcategoryname, modifiedby = modifiedby::int
                where s.sc_id = sc_id::int;
            msg := 'success~Sub Category Updated Successfully';
        end if;
        open c for select msg as "Result";
    elsif mode = 'DELETE' then
        delete from subcategory s where s.sc_id = any (id_list(sc_description));
        open c for select 'success~Sub Category Deleted Successfully' as "Result";
    elsif mode = 'SELECTID' then
        open c for select s.sc_id as "SC_Id", s.subcategoryname as "SubCategoryName", s.c_id as "C_Id"
            from subcategory s where s.sc_id = sc_id::int;
    end if;
    return next c;
end $$;

create function state_details(state_id text default null, statename text default null, mode text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    if mode = 'SELECTDDL' then
        open c for select s.state_id as "State_Id", s.statename as "StateName" from state s order by s.statename;
    end if;
    return next c;
end $$;

create function sp_city_details(city_id text default null, cityname text default null, city_description text default null,
    state_id text default null, transportpercent text default null, city_kilometer text default null,
    modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor; msg text;
begin
    if mode = 'SELECT' then
        open c for select t.city_id as "City_Id", t.cityname as "CityName", t.state_id as "State_Id", s.statename as "StateName",
                t.transportpercent as "TransportPercent", t.city_kilometer as "City_Kilometer"
            from city t join state s on s.state_id = t.state_id
            where t.cityname ilike '%' || coalesce(cityname, '') || '%'
                and (any_id(state_id) is null or t.state_id = any_id(state_id))
                and (transportpercent is null or t.transportpercent = transportpercent::numeric)
            order by t.city_id desc;
    elsif mode in ('INSERT', 'UPDATE') then
        if coalesce(cityname, '') = '' or any_id(state_id) is null then
            msg := 'Please enter the City Name and select a State';
        elsif exists (select 1 from city t where t.state_id = state_id::int and lower(t.cityname) = lower(cityname)
                and t.city_id is distinct from city_id::int) then
            msg := 'City already exists';
        elsif mode = 'INSERT' then
            insert into city (state_id, cityname, transportpercent, city_kilometer, modifiedby)
                values (state_id::int, cityname, transportpercent::numeric, city_kilometer::numeric, modifiedby::int);
            msg := 'success~City Saved Successfully';
        else
            update city t set state_id = state_id::int, cityname = cityname, transportpercent = transportpercent::numeric,
                city_kilometer = city_kilometer::numeric, modifiedby = modifiedby::int
                where t.city_id = city_id::int;
            msg := 'success~City Updated Successfully';
        end if;
        open c for select msg as "Result";
    elsif mode = 'DELETE' then
        delete from city t where t.city_id = any (id_list(city_description));
        open c for select 'success~City Deleted Successfully' as "Result";
    elsif mode = 'SELECTID' then
        open c for select t.city_id as "City_Id", t.cityname as "CityName", t.transportpercent as "TransportPercent",
                t.state_id as "State_Id", t.city_kilometer as "City_Kilometer"
            from city t where t.city_id = city_id::int;
    elsif mode = 'State' then
        open c for select s.state_id as "State_Id", s.statename as "StateName" from state s order by s.statename;
    elsif mode = 'CITY' then
        open c for select t.city_id as "City_Id", t.cityname as "CityName", t.transportpercent as "TransportPercent"
            from city t where t.state_id = state_id::int order by t.cityname;
    end if;
    return next c;
end $$;

create function tax_details(tax_id text default null, mode text default null)
returns setof refcursor language plpgsql as $$
declare c refcursor;
begin
    if mode = 'CHECK' then
        open c for select 'EXISTS~' || t.tax_id as "Result" from tax t order by t.tax_id limit 1;
    end if;
    return next c;
end $$;

create function saveupdate_tax(tax_id text default null, cgst text default null, sgst text default null,
    igst text default null, modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor;
begin
    if mode = 'INSERT' then
        insert into tax (cgst, sgst, igst, modifiedby) values (cgst::numeric, sgst::numeric, igst::numeric, modifiedby::int);
        open c for select 'success~Tax Saved Successfully' as "Result";
    elsif mode = 'UPDATE' then
        update tax t set cgst = cgst::numeric, sgst = sgst::numeric, igst = igst::numeric, modifiedby = modifiedby::int
            where t.tax_id = tax_id::int;
        open c for select 'success~Tax Updated Successfully' as "Result";
    end if;
    return next c;
end $$;

create function sp_newsevent_saveupdateedit(ne_id text default null, title text default null, imagename text default null,
    date text default null, discription text default null, modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor; id int;
begin
    if mode in ('SELECT', 'SELECTID') then
        open c for select n.ne_id as "NE_Id", n.title as "Title", to_char(n.ne_date, 'DD/MM/YYYY') as "Date",
                n.discription as "Discription", n.imagename as "ImageName"
            from news_event n
            where (mode = 'SELECT' and n.title ilike '%' || coalesce(title, '') || '%') or n.ne_id = ne_id::int
            order by n.ne_date desc, n.ne_id desc;
    elsif mode = 'INSERT' then
        insert into news_event (title, ne_date, discription, modifiedby)
            values (title, to_date(date, 'MM/DD/YYYY'), discription, modifiedby::int) returning news_event.ne_id into id;
        update news_event n set imagename = case when coalesce(imagename, '') = '' then '' else id || imagename end
            where n.ne_id = id;
        open c for select 'success~News Saved Successfully~' || id as "Result";
    elsif mode = 'UPDATE' then
        update news_event n set title = title, ne_date = to_date(date, 'MM/DD/YYYY'), discription = discription,
            modifiedby = modifiedby::int,
            imagename = case when coalesce(imagename, '') = '' then n.imagename else n.ne_id || imagename end
            where n.ne_id = ne_id::int;
        open c for select 'success~News Updated Successfully~' || ne_id as "Result";
    elsif mode = 'DELETE' then
        delete from news_event n where n.ne_id = any (id_list(discription));
        open c for select 'success~News Deleted Successfully' as "Result";
    end if;
    return next c;
end $$;

create function sp_masterproduct_details(prd_id text default null, c_id text default null, sc_id text default null,
    productname text default null, description text default null, location text default null, packages text default null,
    minquantity text default null, basicprice text default null, barrelcost text default null, cgst text default null,
    sgst text default null, igst text default null, stock text default null, prd_image text default null,
    productpdf text default null, newarrival text default null, latitude text default null, longitude text default null,
    modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor; id int; msg text;
begin
    if mode in ('SELECT', 'SELECTED') then
        open c for select l.* from product_list l
            where (any_id(c_id) is null or l."C_Id" = any_id(c_id))
                and (any_id(sc_id) is null or l."SC_Id" = any_id(sc_id))
                and l."ProductName" ilike '%' || coalesce(productname, '') || '%'
                and (mode = 'SELECT' or l."NewArrival")
            order by case when mode = 'SELECTED' then l."OrderingNo" end, l."Prd_Id" desc;
    elsif mode = 'SELECTID' then
        open c for select l.* from product_list l where l."Prd_Id" = prd_id::int;
    elsif mode in ('INSERT', 'UPDATE') then
        if coalesce(productname, '') = '' or any_id(c_id) is null then
            open c for select 'Please enter the Product Name and select a Category' as "Result";
            return next c;
            return;
        end if;
        if mode = 'INSERT' then
            insert into product (c_id, productname) values (c_id::int, productname) returning product.prd_id into id;
        else
            id := prd_id::int;
        end if;
        update product p set c_id = c_id::int, sc_id = any_id(sc_id), productname = productname,
            description = description, location = location, packages = packages, minquantity = minquantity,
            basicprice = basicprice::numeric, barrelcost = barrelcost::numeric, cgst = cgst::numeric,
            sgst = sgst::numeric, igst = igst::numeric, instock = stock = '1', newarrival = newarrival = '1',
            orderingno = case when newarrival <> '1' then null
                else coalesce(p.orderingno, (select coalesce(max(q.orderingno), 0) + 1 from product q)) end,
            prd_image = case when coalesce(prd_image, '') = '' then p.prd_image else id || prd_image end,
            productpdf = case when coalesce(productpdf, '') = '' then p.productpdf else id || productpdf end,
            latitude = latitude::double precision, longitude = longitude::double precision, modifiedby = modifiedby::int
            where p.prd_id = id;
        open c for select 'success~Product ' || case when mode = 'INSERT' then 'Saved' else 'Updated' end
            || ' Successfully~' || id as "Result";
    elsif mode = 'DELETE' then
        delete from product p where p.prd_id = any (id_list(description));
        open c for select 'success~Product Deleted Successfully' as "Result";
    end if;
    return next c;
end $$;

-- Swaps two new arrivals' places: @Prd_Id takes @NewOrderId, @PreviousPID takes @PreviousOrderId.
create function sp_orderingno(prd_id text default null, previouspid text default null, neworderid text default null,
    previousorderid text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor;
begin
    update product p set orderingno = neworderid::int where p.prd_id = prd_id::int;
    update product p set orderingno = previousorderid::int where p.prd_id = previouspid::int;
    open c for select 0 as "Result";
    return next c;
end $$;

-- The app's product lists. SELECTPRODUCT: the count, then one page of products (nearest first
-- when a position is given). CATEGORYPRODUCT: the count, the category, then one page of its
-- products. SELECTSUBCATEGORY: the category's subcategories. Pages count from 1.
create function ws_sp_product_details(prd_id text default null, c_id text default null, sc_id text default null,
    pageindex text default null, pagesize text default null, latitude text default null, longitude text default null,
    mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c1 refcursor; c2 refcursor; c3 refcursor;
    size int := coalesce(nullif(pagesize, '')::int, 10);
    skip int := (greatest(coalesce(nullif(pageindex, '')::int, 1), 1) - 1) * size;
    lat double precision := latitude::double precision;
    lng double precision := longitude::double precision;
begin
    if mode = 'SELECTSUBCATEGORY' then
        open c1 for select s.sc_id as "SC_Id", s.subcategoryname as "SubCategoryName", s.c_id as "C_Id"
            from subcategory s where s.c_id = c_id::int order by s.subcategoryname;
        return next c1;
        return;
    end if;
    open c1 for select count(*)::int as "TotalCount" from product_list l
        where (any_id(c_id) is null or l."C_Id" = any_id(c_id)) and (any_id(sc_id) is null or l."SC_Id" = any_id(sc_id));
    return next c1;
    if mode = 'CATEGORYPRODUCT' then
        open c2 for select k.c_id as "C_Id", k.categoryname as "CategoryName" from category k where k.c_id = any_id(c_id);
        return next c2;
    end if;
    open c3 for select l.*, case when lat is null or lng is null or l."Latitude" is null then null
                else round((6371 * 2 * asin(sqrt(power(sin(radians(l."Latitude" - lat) / 2), 2)
                    + cos(radians(lat)) * cos(radians(l."Latitude")) * power(sin(radians(l."Longitude" - lng) / 2), 2))))::numeric, 2)
            end as "Distance"
        from product_list l
        where (any_id(c_id) is null or l."C_Id" = any_id(c_id)) and (any_id(sc_id) is null or l."SC_Id" = any_id(sc_id))
        order by "Distance" nulls last, l."Prd_Id"
        offset skip limit size;
    return next c3;
end $$;
