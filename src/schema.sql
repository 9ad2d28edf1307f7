CREATE TABLE fdc_pm_billsitem (billitemcode VARCHAR(20), billitemname NVARCHAR(50));
CREATE TABLE fdc_pm_owner (ownerid VARCHAR(20), firsttel VARCHAR(20));
CREATE TABLE fdc_pm_fare_b (billitemcode VARCHAR(20), ownerid VARCHAR(20), nneedpaymny DECIMAL(18,2), nrevmny DECIMAL(18,2), dneeddate DATETIME, dbegindate DATETIME, denddate DATETIME, flag INT);
CREATE TABLE sms (Phone VARCHAR(20), status VARCHAR(10), msg NVARCHAR(200), contents NVARCHAR(500));
