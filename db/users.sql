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
    end if;
    return next c;
end $$;
