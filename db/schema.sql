-- Schema and sample data of the AddReduceStock page. Loading it again starts the database afresh.
SET NAMES utf8mb4;
DROP TABLE IF EXISTS docdetail, document, documenttemplate, documenttype, materialunit, materials, staffs, staffrole, inventory, property;

CREATE TABLE property (
  AllowTranferWhenNoMaterialInStock TINYINT NOT NULL DEFAULT 0,
  CanEditMultipleDocDetail TINYINT NOT NULL DEFAULT 0,
  AuthorizeWindowWhenApproveDocument TINYINT NOT NULL DEFAULT 0,
  MaterialQtyFormat VARCHAR(20) NOT NULL DEFAULT '#,##0.00'
);

CREATE TABLE inventory (
  InventoryID INT PRIMARY KEY,
  InventoryName VARCHAR(100) NOT NULL
);

CREATE TABLE staffrole (
  StaffRoleID INT PRIMARY KEY,
  StaffRoleName VARCHAR(50) NOT NULL,
  CanCreateDocument TINYINT NOT NULL DEFAULT 0,
  CanApproveDocument TINYINT NOT NULL DEFAULT 0,
  CanCancelDocument TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE staffs (
  StaffID INT PRIMARY KEY,
  StaffRoleID INT NOT NULL,
  StaffFirstName VARCHAR(50) NOT NULL,
  StaffLastName VARCHAR(50) NOT NULL
);

-- MovementInStock: 1 adds to the stock, -1 reduces it.
CREATE TABLE documenttype (
  DocumentTypeID INT PRIMARY KEY,
  DocumentTypeName VARCHAR(100) NOT NULL,
  MovementInStock INT NOT NULL,
  NewDocumentOnlyFromTemplate TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE documenttemplate (
  TemplateID INT AUTO_INCREMENT PRIMARY KEY,
  DocumentTypeID INT NOT NULL
);

CREATE TABLE materials (
  MaterialID INT PRIMARY KEY,
  MaterialCode VARCHAR(20) NOT NULL UNIQUE,
  MaterialName VARCHAR(100) NOT NULL
);

-- A unit holds UnitSmallRatio base units per UnitLargeRatio of itself; IsDefault marks the unit a row starts in.
CREATE TABLE materialunit (
  MaterialID INT NOT NULL,
  UnitID INT NOT NULL,
  UnitName VARCHAR(50) NOT NULL,
  UnitLargeRatio DECIMAL(18,4) NOT NULL DEFAULT 1,
  UnitSmallRatio DECIMAL(18,4) NOT NULL DEFAULT 1,
  IsDefault TINYINT NOT NULL DEFAULT 0,
  PRIMARY KEY (MaterialID, UnitID)
);

-- DocumentStatus: 0 new, 1 working, 2 approved, 99 cancelled. Approved documents make the stock.
CREATE TABLE document (
  DocumentID INT AUTO_INCREMENT PRIMARY KEY,
  InventoryID INT NOT NULL,
  ToInventoryID INT NOT NULL DEFAULT 0,
  DocumentTypeID INT NOT NULL,
  DocumentNumber VARCHAR(30) NOT NULL,
  DocumentDate DATE NOT NULL,
  DueDate DATE NULL,
  DocumentNote VARCHAR(255) NOT NULL DEFAULT '',
  DocumentStatus INT NOT NULL DEFAULT 0,
  InsertStaffID INT NOT NULL DEFAULT 0,
  UpdateStaffID INT NOT NULL DEFAULT 0,
  ApproveStaffID INT NOT NULL DEFAULT 0,
  CancelStaffID INT NOT NULL DEFAULT 0
);

CREATE TABLE docdetail (
  DocDetailID INT AUTO_INCREMENT PRIMARY KEY,
  DocumentID INT NOT NULL,
  MaterialID INT NOT NULL,
  UnitID INT NOT NULL,
  Amount DECIMAL(18,4) NOT NULL,
  ExtraText1 VARCHAR(255) NOT NULL DEFAULT ''
);

INSERT INTO property VALUES (0, 0, 0, '#,##0.00');
INSERT INTO inventory VALUES (1, 'Head Office'), (2, 'Branch 1');
INSERT INTO staffrole VALUES (2, 'Manager', 1, 1, 1), (3, 'Clerk', 1, 0, 0);
INSERT INTO staffs VALUES (2, 2, 'Somchai', 'Jaidee'), (3, 3, 'Suda', 'Rakdee');
INSERT INTO documenttype VALUES
  (18, 'Adjust Add Stock', 1, 0), (19, 'Receive Free Goods', 1, 0),
  (20, 'Adjust Reduce Stock', -1, 0), (21, 'Damaged Goods', -1, 0);
INSERT INTO materials VALUES (1, 'M001', 'Flour'), (2, 'M002', 'Sugar'), (3, 'M003', 'Cooking Oil');
INSERT INTO materialunit VALUES
  (1, 1, 'kg', 1, 1, 1), (1, 2, 'Bag 25 kg', 1, 25, 0),
  (2, 1, 'kg', 1, 1, 1), (2, 3, 'Bag 10 kg', 1, 10, 0),
  (3, 4, 'Bottle', 1, 1, 1), (3, 5, 'Case 12 bottles', 1, 12, 0);
-- Opening stock: an approved add document in each inventory.
INSERT INTO document VALUES
  (1, 1, 0, 18, '1-2601-0001', '2026-01-01', NULL, 'Opening stock', 2, 2, 2, 2, 0),
  (2, 2, 0, 18, '2-2601-0001', '2026-01-01', NULL, 'Opening stock', 2, 2, 2, 2, 0);
INSERT INTO docdetail (DocumentID, MaterialID, UnitID, Amount) VALUES
  (1, 1, 1, 100), (1, 2, 1, 50), (1, 3, 4, 24),
  (2, 1, 1, 10);
