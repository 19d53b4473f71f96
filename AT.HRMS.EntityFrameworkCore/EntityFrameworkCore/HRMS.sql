-- The stored procedures the code calls, as PostgreSQL functions, and the seed rows of the lookup
-- tables that no app service fills. Each statement leaves one copy when run again.

-- Company types, which CompanyAppService joins every company to.
INSERT INTO "AppCompanyTypes" ("TypeName")
SELECT v FROM (VALUES ('Private Limited'), ('Public Limited'), ('Partnership'), ('Sole Proprietorship')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppCompanyTypes" WHERE "TypeName" = v);

-- SP_GetAllocatedAssetsByEmployee: the lines of an employee's asset handovers (deleted ones left
-- out), each with its inventory item's name and clearance state; AssetsClearanceAppService reads it.
CREATE OR REPLACE FUNCTION SP_GetAllocatedAssetsByEmployee("EmployeeId" integer)
RETURNS TABLE ("ItemID" integer, "AssetsName" varchar, "Quantity" numeric, "Remarks" text, "AssetsDetail" text,
               "AssetsCondition" text, "ClearanceDate" timestamp, "IsAssetClear" boolean)
LANGUAGE sql STABLE AS $$
    SELECT i."Id", inv."AssetsName", i."Quantity", i."Remarks", i."AssetsDetail", i."AssetsCondition", i."ClearanceDate", i."IsAssetClear"
    FROM "AppAssetsAllocationsItems" i
    JOIN "AppAssetsAllocations" a ON a."Id" = i."AssetsAllocationId" AND NOT a."IsDeleted"
    LEFT JOIN "AppAssetsInventories" inv ON inv."Id" = i."AssetsInventoryId"
    WHERE a."EmployeeId" = $1 AND NOT i."IsDeleted"
    ORDER BY i."Id"
$$;

-- Genders, marital statuses and grades, whose names CandidateAppService reads for a candidate and
-- its educations.
INSERT INTO "AppGenders" ("Name")
SELECT v FROM (VALUES ('Male'), ('Female'), ('Other')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppGenders" WHERE "Name" = v);
INSERT INTO "AppMaritalStatuses" ("Name")
SELECT v FROM (VALUES ('Single'), ('Married'), ('Divorced'), ('Widowed')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppMaritalStatuses" WHERE "Name" = v);
INSERT INTO "AppGrades" ("Name")
SELECT v FROM (VALUES ('A+'), ('A'), ('B'), ('C'), ('D')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppGrades" WHERE "Name" = v);

-- Designation types, whose names DesignationAppService joins to each designation.
INSERT INTO "AppDesignationTypes" ("Name")
SELECT v FROM (VALUES ('Management'), ('Staff'), ('Worker')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppDesignationTypes" WHERE "Name" = v);

-- SP_GetEmployeeLedger: an employee's ledger lines (EmployeeId 0: every employee's), oldest first,
-- between the optional 'yyyy-MM-dd' dates (both days included), each with its running balance of
-- debits less credits, counted from the employee's first line; EmployeeLedgerAppService reads it.
CREATE OR REPLACE FUNCTION SP_GetEmployeeLedger("EmployeeId" integer, "FromDate" varchar, "ToDate" varchar)
RETURNS TABLE ("Narration" text, "Date" timestamp, "DebitAmount" numeric, "CreditAmount" numeric, "Balance" numeric)
LANGUAGE sql STABLE AS $$
    SELECT l."Narration", l."TransactionDate", l."Debit", l."Credit", l."RunningBalance"
    FROM (SELECT x.*, SUM(x."Debit" - x."Credit") OVER (PARTITION BY x."EmployeeId" ORDER BY x."TransactionDate", x."Id") AS "RunningBalance"
          FROM "AppEmployeeLedgers" x
          WHERE NOT x."IsDeleted" AND ($1 = 0 OR x."EmployeeId" = $1)
            AND ($3 IS NULL OR x."TransactionDate" < $3::date + 1)) l
    WHERE $2 IS NULL OR l."TransactionDate" >= $2::date
    ORDER BY l."EmployeeId", l."TransactionDate", l."Id"
$$;

-- SP_GetEmployeeAccountFinalSettlement: for a leaving employee, the loan still owed (the unpaid
-- part of the unpaid instalments of the employee's loans) and the salary of the settlement month up
-- to the settlement day (basic salary / days in that month * day of month, to 2 places);
-- FinalSettlementAppService reads it. An unknown employee gives no row.
CREATE OR REPLACE FUNCTION SP_GetEmployeeAccountFinalSettlement("EmployeeId" integer, "SettlementDate" timestamp)
RETURNS TABLE ("OutstandingLoan" numeric, "MonthSalary" numeric)
LANGUAGE sql STABLE AS $$
    SELECT COALESCE((SELECT SUM(i."Amount" - i."PaidInstallment")
                     FROM "AppLoanInstallments" i
                     JOIN "AppLoanApplications" a ON a."Id" = i."LoanApplicationId" AND NOT a."IsDeleted"
                     WHERE a."EmployeeId" = $1 AND NOT i."IsPaid" AND NOT i."IsDeleted"), 0),
           ROUND(e."BasicSalary" * EXTRACT(DAY FROM $2)
                 / EXTRACT(DAY FROM date_trunc('month', $2) + interval '1 month - 1 day'), 2)
    FROM "AppEmployees" e
    WHERE e."Id" = $1 AND NOT e."IsDeleted"
$$;

-- Dependent relations, document types, languages, language skills and employee statuses, which the
-- employee dependent, document, language and current-info services join to by id.
INSERT INTO "AppDepandentRelations" ("Name")
SELECT v FROM (VALUES ('Spouse'), ('Son'), ('Daughter'), ('Father'), ('Mother')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppDepandentRelations" WHERE "Name" = v);
INSERT INTO "AppDocumentTypes" ("Name")
SELECT v FROM (VALUES ('CNIC'), ('Passport'), ('Driving License'), ('Degree')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppDocumentTypes" WHERE "Name" = v);
INSERT INTO "AppLanguages" ("Name")
SELECT v FROM (VALUES ('English'), ('Urdu'), ('Arabic')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppLanguages" WHERE "Name" = v);
INSERT INTO "AppLanguageSkills" ("Name")
SELECT v FROM (VALUES ('Basic'), ('Intermediate'), ('Fluent')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppLanguageSkills" WHERE "Name" = v);
INSERT INTO "AppEmployeeStatuses" ("Name")
SELECT v FROM (VALUES ('Active'), ('Probation'), ('Resigned')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppEmployeeStatuses" WHERE "Name" = v);
-- Countries, provinces, states, banks, salary payment types, vehicle types, ownership types,
-- non-consumable assets (of no assets type yet) and pack sizes, which LookUpAppService lists.
INSERT INTO "AppCountries" ("Name")
SELECT v FROM (VALUES ('Pakistan'), ('Bangladesh'), ('United Arab Emirates')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppCountries" WHERE "Name" = v);
INSERT INTO "AppProvinces" ("Name")
SELECT v FROM (VALUES ('Punjab'), ('Sindh'), ('Khyber Pakhtunkhwa'), ('Balochistan')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppProvinces" WHERE "Name" = v);
INSERT INTO "AppStates" ("Name")
SELECT v FROM (VALUES ('Dhaka'), ('Chittagong'), ('Dubai')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppStates" WHERE "Name" = v);
INSERT INTO "AppBanks" ("BankCode", "Name")
SELECT c, v FROM (VALUES ('HBL', 'Habib Bank Limited'), ('MCB', 'MCB Bank Limited'), ('UBL', 'United Bank Limited')) AS s(c, v)
WHERE NOT EXISTS (SELECT 1 FROM "AppBanks" WHERE "BankCode" = c);
INSERT INTO "AppSalaryPaymentTypes" ("Name")
SELECT v FROM (VALUES ('Cash'), ('Bank Transfer'), ('Cheque')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppSalaryPaymentTypes" WHERE "Name" = v);
INSERT INTO "AppVehicleTypes" ("Name")
SELECT v FROM (VALUES ('Car'), ('Motorcycle'), ('Van')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppVehicleTypes" WHERE "Name" = v);
INSERT INTO "AppOwnerShipTypes" ("Name")
SELECT v FROM (VALUES ('Owned'), ('Leased'), ('Rented')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppOwnerShipTypes" WHERE "Name" = v);
INSERT INTO "AppAssetNonConsumables" ("AssetsTypeId", "Name")
SELECT 0, v FROM (VALUES ('Office Chair'), ('Desk'), ('Cabinet')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppAssetNonConsumables" WHERE "Name" = v);
INSERT INTO "AppPackSizes" ("Name")
SELECT v FROM (VALUES ('Single'), ('Box of 10'), ('Carton of 50')) AS s(v)
WHERE NOT EXISTS (SELECT 1 FROM "AppPackSizes" WHERE "Name" = v);
