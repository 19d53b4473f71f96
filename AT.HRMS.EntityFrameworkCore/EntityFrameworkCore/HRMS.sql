-- The stored procedures the code calls, as PostgreSQL functions, and the seed rows of the lookup
-- tables that no app service fills. Each statement leaves one copy when run again.

-- Company types, which CompanyAppService joins every company to.
INSERT INTO "AppCompanyTypes" ("TypeName")
SELECT v FROM (VALUES ('Private Limited'), ('Public Limited'), ('Partnership'), ('Sole Proprietorship')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppCompanyTypes" WHERE "TypeName" = v);
