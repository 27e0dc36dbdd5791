-- SP_MasterUser_Details: the admin users' login, change password and forgot password.
create function sp_masteruser_details(uid text default null, uname text default null,
    upassword text default null, utype text default null, emailid text default null,
    modifiedby text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor;
begin
    if mode = 'SELECT' then
        open c for select u.uid as "UId", u.uname as "UName", u.utype as "UType", u.emailid as "Emailid"
            from master_user u where u.uname = uname and u.upassword = upassword;
    elsif mode = 'CHANGEPASSWORD' then
        -- the old password comes in uname, the new one in upassword
        update master_user u set upassword = upassword, modifiedby = uid::int
            where u.uid = uid::int and u.upassword = uname;
        if found then
            open c for select 'Password Changed Successfully' as "Result";
        else
            open c for select 'Old Password is Wrong' as "Result";
        end if;
    elsif mode = 'Forgotpassword' then
        open c for select coalesce((select 'success~Password has been sent to your Email Id~' || u.upassword
            from master_user u where u.emailid = emailid limit 1),
            'fail~Email Id is not registered~Email Id is not registered') as "Result";
    end if;
    return next c;
end $$;

-- CS_SginIn: the mobile app's accounts. Login, S (sign up) and UP (update profile) give the
-- account's row with the status first; U (change password) and F (forgot password) one cell.
create function cs_sginin(uid text default null, uname text default null, upassword text default null,
    emailid text default null, mobileno text default null, gstno text default null, uaddress text default null,
    ucity text default null, ustate text default null, utype text default null, oldpassword text default null,
    daddress text default null, mode text default null)
returns setof refcursor language plpgsql as $$
#variable_conflict use_variable
declare c refcursor; id int;
begin
    if mode = 'S' and exists (select 1 from app_user a where lower(a.emailid) = lower(emailid)) then
        open c for select 'Email Id is already registered' as "success";
    elsif mode = 'S' then
        insert into app_user (uname, upassword, emailid, mobileno, gstno, uaddress, ucity, ustate, utype, daddress)
            values (uname, upassword, emailid, mobileno, gstno, uaddress, ucity, ustate, utype, daddress)
            returning app_user.uid into id;
    elsif mode = 'UP' then
        if exists (select 1 from app_user a where lower(a.emailid) = lower(emailid) and a.uid <> uid::int) then
            open c for select 'Email Id is already registered' as "success";
        else
            update app_user a set uname = uname, emailid = emailid, mobileno = mobileno, gstno = gstno,
                uaddress = uaddress, ucity = ucity, ustate = ustate, daddress = daddress
                where a.uid = uid::int returning a.uid into id;
            if id is null then
                open c for select 'User not found' as "success";
            end if;
        end if;
    elsif mode = 'Login' then
        select a.uid into id from app_user a where lower(a.emailid) = lower(emailid) and a.upassword = upassword;
        if id is null then
            open c for select 'Invalid Email Id or Password' as "success";
        end if;
    elsif mode = 'U' then
        update app_user a set upassword = upassword where lower(a.emailid) = lower(emailid) and a.upassword = oldpassword;
        open c for select case when found then 'success~Password Changed Successfully' else 'Old Password is Wrong' end as "success";
    elsif mode = 'F' then
        open c for select coalesce((select 'success~Password has been sent to your Email Id~' || a.emailid || '~'
            || a.upassword || '~' || a.uname from app_user a where lower(a.emailid) = lower(emailid)),
            'Email Id is not registered') as "success";
    end if;
    if c is null then
        open c for select 'success' as "success", a.uid as "UId", a.uname as "UName", a.emailid as "EmailId",
                a.mobileno as "MobileNo", a.gstno as "GSTNo", a.uaddress as "UAddress", a.ucity as "UCity",
                a.ustate as "UState", a.utype as "UType", a.daddress as "DAddress"
            from app_user a where a.uid = id;
    end if;
    return next c;
end $$;
