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
