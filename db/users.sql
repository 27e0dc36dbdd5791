-- SP_MasterUser_Details: the admin users' login, change password and forgot password.
create or replace function sp_masteruser_details(uid text default null, uname text default null,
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
        update master_user u set upassword = sp_masteruser_details.upassword, modifiedby = uid::int
            where u.uid = uid::int and u.upassword = uname;
        if found then
            open c for select 'Password Changed Successfully' as "Result";
        else
            open c for select 'Old Password is Wrong' as "Result";
        end if;
    elsif mode = 'Forgotpassword' then
        if exists (select 1 from master_user u where u.emailid = emailid) then
            open c for select 'success~Password has been sent to your Email Id~' || u.upassword as "Result"
                from master_user u where u.emailid = emailid limit 1;
        else
            open c for select 'fail~Email Id is not registered~Email Id is not registered' as "Result";
        end if;
    end if;
    return next c;
end $$;
