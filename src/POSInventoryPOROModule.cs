/*
 * Works stock add/reduce and transfer documents through their life: create, edit rows, save,
 * approve or cancel, and check stock before a move. POSInventoryPOROModule keeps the caller's
 * CDBUtil and open connection, the acting staff and inventory, and the permission and property
 * flags read once in its constructor. Each change to an existing document first checks its status
 * with CheckStatus, then writes, then reloads the whole Document_Data through LoadDocumentDetail,
 * so the caller's object is replaced with what was stored. Results come back as a bool, with a
 * message in resultText and data through ref parameters. The other classes only carry data.
 */
namespace POSInventoryPOROModule {
    public class Document_Data {
        public int DocumentID;
        public int DocumentShopID;
        public int DocumentStatus;
        public int DocumentType;
        public string DocumentTypeName;
        public string DocumentNumber;
        public System.DateTime DocumentDate;
        public System.DateTime DueDate;
        public string DocumentNote;
        public int DocumentInventoryID;
        public int InsertStaffID;
        public int UpdateStaffID;
        public int ApproveDocStaffID;
        public int CancelStaffID;
        /// <summary>
        /// Starts empty. LoadDocumentDetail fills it in DocDetailID order, and
        /// UpdateDocDetailForTransferRequest's indexList counts positions in that order.
        /// </summary>
        public System.Collections.Generic.List<DocDetail_Data> DocDetailList = new System.Collections.Generic.List<DocDetail_Data>();
    }

    public class DocDetail_Data {
        public int DocDetailID;
        public int MaterialID;
        public string MaterialCode;
        public string MaterialName;
        public int UnitID;
        public string UnitName;
        public decimal Amount;
        public string ExtraText1;
    }

    public class DocumentTypeProperty_Data {
        public int NewDocumentOnlyFromTemplate;
    }

    public class MaterialTransferAndCurrentAmount_Data {
        public int MaterialID;
        public decimal TransferAmount;
        public decimal CurrentAmount;
    }

    public class AddReduceDocumentType_Data {
        public int DocumentTypeID;
        public string DocumentTypeName;
    }

    public class ListInventory_Data {
        public int InventoryID;
        public string InventoryName;
    }

    public class ListMaterialDetail_Data {
        public int MaterialID;
        public string MaterialName;
        public decimal AddAmount;
        public int AddUnitLargeID;
    }

    public class MaterialUnitForDocDetail_Data {
        public int UnitLargeID;
        public string UnitLargeName;
        public decimal UnitLargeRatio;
        public decimal UnitSmallRatio;
        public bool IsDefault;
    }

    // Stock add/reduce documents: status 0 new, 1 working, 2 approved (its rows move the stock), 99 cancelled.
    public class POSInventoryPOROModule {
        private POSMySQL.POSControl.CDBUtil objDB;
        private MySql.Data.MySqlClient.MySqlConnection objCnn;
        /// <summary>
        /// The acting staff, fixed at construction. It is recorded as inserter, updater and,
        /// through the short CancelDocument overload, canceller.
        /// </summary>
        private int staffID;
        /// <summary>
        /// The inventory whose view ListInventoryName shows: 1 sees all inventories, any other only
        /// itself.
        /// </summary>
        private int invID;
        public bool StaffCanPODocument;
        public bool StaffCanApproveDocument;
        public bool StaffCanCancelDocument;
        public bool CanEditMultipleDocDetail;
        public bool AuthorizeWindowWhenApproveDocument;

        public POSInventoryPOROModule(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn, int staffID, int invID, int langID) {
            this.objDB = objDB;
            this.objCnn = objCnn;
            this.staffID = staffID;
            this.invID = invID;
            // The staff's role rights. With no matching staff row, all three flags stay false.
            System.Data.DataTable dt = this.objDB.List("SELECT r.CanCreateDocument, r.CanApproveDocument, r.CanCancelDocument FROM staffs s JOIN staffrole r ON r.StaffRoleID = s.StaffRoleID WHERE s.StaffID = @p0", this.objCnn, staffID);
            if ((dt.Rows.Count > 0)) {
                this.StaffCanPODocument = System.Convert.ToBoolean(dt.Rows[0]["CanCreateDocument"]);
                this.StaffCanApproveDocument = System.Convert.ToBoolean(dt.Rows[0]["CanApproveDocument"]);
                this.StaffCanCancelDocument = System.Convert.ToBoolean(dt.Rows[0]["CanCancelDocument"]);
            }
            // Only the first property row is read. With none, both flags stay false.
            dt = this.objDB.List("SELECT CanEditMultipleDocDetail, AuthorizeWindowWhenApproveDocument FROM property", this.objCnn);
            if ((dt.Rows.Count > 0)) {
                this.CanEditMultipleDocDetail = System.Convert.ToBoolean(dt.Rows[0]["CanEditMultipleDocDetail"]);
                this.AuthorizeWindowWhenApproveDocument = System.Convert.ToBoolean(dt.Rows[0]["AuthorizeWindowWhenApproveDocument"]);
            }
        }

        public bool HasTemplateForAddReduceDocumentType() {
            // True when at least one template exists for a document type whose MovementInStock is
            // non-zero.
            return (System.Convert.ToInt32(this.objDB.List("SELECT COUNT(*) FROM documenttemplate p JOIN documenttype t ON t.DocumentTypeID = p.DocumentTypeID WHERE t.MovementInStock <> 0", this.objCnn).Rows[0][0]) > 0);
        }

        public DocumentTypeProperty_Data GetDocumentTypePropertyData(int docTypeID) {
            DocumentTypeProperty_Data data = new DocumentTypeProperty_Data();
            System.Data.DataTable dt = this.objDB.List("SELECT NewDocumentOnlyFromTemplate FROM documenttype WHERE DocumentTypeID = @p0", this.objCnn, docTypeID);
            // With no such type, the result keeps 0.
            if ((dt.Rows.Count > 0)) {
                data.NewDocumentOnlyFromTemplate = System.Convert.ToInt32(dt.Rows[0]["NewDocumentOnlyFromTemplate"]);
            }
            return data;
        }

        public bool LoadDocumentDetail(int docID, int shopID, bool forEdit, int oldDocID, int oldShopID, ref Document_Data docData, ref string resultText) {
            // Matches on both DocumentID and InventoryID, so a document looked up under another
            // inventory is reported as not found.
            System.Data.DataTable dt = this.objDB.List("SELECT h.*, t.DocumentTypeName FROM document h JOIN documenttype t ON t.DocumentTypeID = h.DocumentTypeID WHERE h.DocumentID = @p0 AND h.InventoryID = @p1", this.objCnn, docID, shopID);
            if ((dt.Rows.Count == 0)) {
                resultText = "Document " + docID + " of inventory " + shopID + " not found";
                return false;
            }
            System.Data.DataRow row = dt.Rows[0];
            // A new instance replaces the caller's object, and none of its earlier rows carry
            // over.
            docData = new Document_Data();
            docData.DocumentID = docID;
            docData.DocumentShopID = shopID;
            // Both inventory fields take the shopID used for the lookup. Reload later uses
            // DocumentShopID to find the document again.
            docData.DocumentInventoryID = shopID;
            docData.DocumentStatus = System.Convert.ToInt32(row["DocumentStatus"]);
            docData.DocumentType = System.Convert.ToInt32(row["DocumentTypeID"]);
            docData.DocumentTypeName = System.Convert.ToString(row["DocumentTypeName"]);
            docData.DocumentNumber = System.Convert.ToString(row["DocumentNumber"]);
            docData.DocumentDate = System.Convert.ToDateTime(row["DocumentDate"]);
            // A NULL DueDate becomes DateTime.MinValue. SaveTransferOrRequestDocumentDataIntoDB
            // turns that same value back into NULL.
            docData.DueDate = (row["DueDate"] is System.DBNull) ? System.DateTime.MinValue : System.Convert.ToDateTime(row["DueDate"]);
            docData.DocumentNote = System.Convert.ToString(row["DocumentNote"]);
            docData.InsertStaffID = System.Convert.ToInt32(row["InsertStaffID"]);
            docData.UpdateStaffID = System.Convert.ToInt32(row["UpdateStaffID"]);
            docData.ApproveDocStaffID = System.Convert.ToInt32(row["ApproveStaffID"]);
            docData.CancelStaffID = System.Convert.ToInt32(row["CancelStaffID"]);
            // Rows come in DocDetailID order, with code, name and unit name joined in.
            foreach (System.Data.DataRow detail in this.objDB.List("SELECT d.*, m.MaterialCode, m.MaterialName, u.UnitName FROM docdetail d JOIN materials m ON m.MaterialID = d.MaterialID JOIN materialunit u ON u.MaterialID = d.MaterialID AND u.UnitID = d.UnitID WHERE d.DocumentID = @p0 ORDER BY d.DocDetailID", this.objCnn, docID).Rows) {
                DocDetail_Data item = new DocDetail_Data();
                item.DocDetailID = System.Convert.ToInt32(detail["DocDetailID"]);
                item.MaterialID = System.Convert.ToInt32(detail["MaterialID"]);
                item.MaterialCode = System.Convert.ToString(detail["MaterialCode"]);
                item.MaterialName = System.Convert.ToString(detail["MaterialName"]);
                item.UnitID = System.Convert.ToInt32(detail["UnitID"]);
                item.UnitName = System.Convert.ToString(detail["UnitName"]);
                item.Amount = System.Convert.ToDecimal(detail["Amount"]);
                item.ExtraText1 = System.Convert.ToString(detail["ExtraText1"]);
                docData.DocDetailList.Add(item);
            }
            return true;
        }

        public bool SearchWorkingDocumentForThisStaff(int staffID, int docTypeID, ref bool isNewDocument, ref Document_Data docData, ref string resultText) {
            // The newest document, by highest ID, that this staff created of this type and that is
            // still new (0) or working (1).
            System.Data.DataTable dt = this.objDB.List("SELECT DocumentID, InventoryID FROM document WHERE InsertStaffID = @p0 AND DocumentTypeID = @p1 AND DocumentStatus IN (0, 1) ORDER BY DocumentID DESC LIMIT 1", this.objCnn, staffID, docTypeID);
            if ((dt.Rows.Count == 0)) {
                resultText = "No working document";
                return false;
            }
            // Loaded under its own stored inventory, so the InventoryID filter in
            // LoadDocumentDetail matches.
            if (!this.LoadDocumentDetail(System.Convert.ToInt32(dt.Rows[0]["DocumentID"]), System.Convert.ToInt32(dt.Rows[0]["InventoryID"]), false, 0, 0, ref docData, ref resultText)) {
                return false;
            }
            // isNewDocument is set only on success. It tells a never-saved document (0) from a
            // saved one (1).
            isNewDocument = (docData.DocumentStatus == 0);
            return true;
        }

        public bool AddReduce_NewDocument(int docTypeID, int invID, ref Document_Data docData, ref string resultText) {
            // Only types that add or reduce stock (MovementInStock non-zero) are accepted.
            if ((this.objDB.List("SELECT 1 FROM documenttype WHERE DocumentTypeID = @p0 AND MovementInStock <> 0", this.objCnn, docTypeID).Rows.Count == 0)) {
                resultText = "Document type " + docTypeID + " does not add or reduce stock";
                return false;
            }
            // The prefix is the inventory ID and the current two-digit year and month, each
            // followed by a dash.
            string prefix = invID + "-" + System.DateTime.Today.ToString("yyMM", System.Globalization.CultureInfo.InvariantCulture) + "-";
            // The next number is the count already under this prefix plus one, zero-padded to four
            // digits. With five numbers already used for inventory 3 this month, the new one ends
            // in -0006.
            int number = (System.Convert.ToInt32(this.objDB.List("SELECT COUNT(*) FROM document WHERE DocumentNumber LIKE @p0", this.objCnn, prefix + "%").Rows[0][0]) + 1);
            // Stored with status 0 and today's date, with the module's staff as inserter.
            this.objDB.Execute("INSERT INTO document (InventoryID, DocumentTypeID, DocumentNumber, DocumentDate, DocumentStatus, InsertStaffID) VALUES (@p0, @p1, @p2, @p3, 0, @p4)", this.objCnn, invID, docTypeID, prefix + number.ToString("0000"), System.DateTime.Today, this.staffID);
            // LAST_INSERT_ID is tracked per connection, so it must run on the same connection
            // right after the INSERT.
            int docID = System.Convert.ToInt32(this.objDB.List("SELECT LAST_INSERT_ID()", this.objCnn).Rows[0][0]);
            return this.LoadDocumentDetail(docID, invID, false, 0, 0, ref docData, ref resultText);
        }

        public bool SaveTransferOrRequestDocumentDataIntoDB(ref Document_Data docData, int invID, int toInvID, System.DateTime documentDate, string note, System.DateTime dueDate, string docRef, ref string resultText) {
            // Only new (0) or working (1) documents can be saved.
            if (!this.CheckStatus(docData, "saved", ref resultText, 0, 1)) {
                return false;
            }
            // Moves the document to invID and sets status 1. A dueDate equal to DateTime.MinValue
            // is stored as NULL.
            this.objDB.Execute("UPDATE document SET InventoryID = @p0, ToInventoryID = @p1, DocumentDate = @p2, DocumentNote = @p3, DueDate = @p4, DocumentStatus = 1, UpdateStaffID = @p5 WHERE DocumentID = @p6", this.objCnn, invID, toInvID, documentDate, note, (System.DateTime.Compare(dueDate, System.DateTime.MinValue) == 0) ? null : (object)dueDate, this.staffID, docData.DocumentID);
            // Reloads under the new invID, because LoadDocumentDetail filters on inventory. This
            // also updates DocumentShopID for later calls that reload.
            return this.LoadDocumentDetail(docData.DocumentID, invID, false, 0, 0, ref docData, ref resultText);
        }

        public bool CancelDocument(ref Document_Data docData, int staffID, ref string resultText) {
            // Statuses 0, 1 and 2 may be cancelled. A document already at 99 is refused.
            if (!this.CheckStatus(docData, "cancelled", ref resultText, 0, 1, 2)) {
                return false;
            }
            // The staff is bound to @p0 and the DocumentID to @p1 by UpdateDocument.
            return this.UpdateDocument(ref docData, "DocumentStatus = 99, CancelStaffID = @p0", ref resultText, staffID);
        }

        public bool CancelDocument(ref Document_Data docData, ref string resultText) {
            // Cancels as the staff the module was built for.
            return this.CancelDocument(ref docData, this.staffID, ref resultText);
        }

        public bool Document_CheckValidDateForApproveDocument(ref Document_Data docData, ref System.DateTime newDocumentDate, ref string resultText) {
            // Compares date parts only, so a document dated today passes and only a later date is
            // refused.
            if ((docData.DocumentDate.Date > System.DateTime.Today)) {
                resultText = "The document date " + docData.DocumentDate.ToString("yyyy-MM-dd") + " is after today: it cannot be approved yet";
                return false;
            }
            // On success the document date is passed back unchanged, ready for
            // AddReduce_ApproveDocumentData.
            newDocumentDate = docData.DocumentDate;
            return true;
        }

        public bool AddReduce_ApproveDocumentData(ref Document_Data docData, System.DateTime newDocumentDate, int staffID, ref string resultText) {
            // Only working (1) documents can be approved. A new (0) one must be saved first.
            if (!this.CheckStatus(docData, "approved", ref resultText, 1)) {
                return false;
            }
            // The staff is bound to @p0, the date to @p1 and the DocumentID to @p2.
            return this.UpdateDocument(ref docData, "DocumentStatus = 2, ApproveStaffID = @p0, DocumentDate = @p1", ref resultText, staffID, newDocumentDate);
        }

        // Each material's amount in base units against the stock on hand in the document's inventory.
        public bool CheckMaterialInStockEnoughForTransferDocument(Document_Data docData, ref System.Collections.Generic.List<MaterialTransferAndCurrentAmount_Data> listMaterial) {
            // Stock on hand in the document's inventory as of its date, for the materials on its
            // rows, joined by commas.
            System.Data.DataTable stock = ClsWebInventory.Documents.CreateDummyCurrentStockByMaterial(this.objDB, this.objCnn, new System.DateTime(docData.DocumentDate.Year, docData.DocumentDate.Month, 1), docData.DocumentDate, docData.DocumentShopID, string.Join(",", docData.DocDetailList.ConvertAll(d => d.MaterialID.ToString())));
            bool enough = true;
            // What the document moves per material, in base units, with all its rows for a
            // material summed.
            foreach (System.Data.DataRow row in this.objDB.List("SELECT d.MaterialID, SUM(d.Amount * u.UnitSmallRatio / u.UnitLargeRatio) AS qty FROM docdetail d JOIN materialunit u ON u.MaterialID = d.MaterialID AND u.UnitID = d.UnitID WHERE d.DocumentID = @p0 GROUP BY d.MaterialID", this.objCnn, docData.DocumentID).Rows) {
                MaterialTransferAndCurrentAmount_Data item = new MaterialTransferAndCurrentAmount_Data();
                item.MaterialID = System.Convert.ToInt32(row["MaterialID"]);
                item.TransferAmount = System.Convert.ToDecimal(row["qty"]);
                // DataTable.Select filter on the productid column of the stock table.
                System.Data.DataRow[] onHand = stock.Select("productid=" + item.MaterialID);
                // A material with no approved rows counts as 0 on hand.
                item.CurrentAmount = (onHand.Length > 0) ? System.Convert.ToDecimal(onHand[0]["qty"]) : 0;
                // Once any material falls short, the result stays false, but every material is
                // still listed. A need of 36 against 30 on hand is short.
                enough = (enough && (item.TransferAmount <= item.CurrentAmount));
                // Items are appended, and the list passed in is not cleared.
                listMaterial.Add(item);
            }
            return enough;
        }

        public void AddReduce_ListAddDocumentType(Document_Data docData, ref System.Collections.Generic.List<AddReduceDocumentType_Data> docTypeList, ref string resultText) {
            // Add types are those with MovementInStock 1.
            docTypeList = this.ListDocumentType(1);
        }

        public void AddReduce_ListReduceDocumentType(Document_Data docData, ref System.Collections.Generic.List<AddReduceDocumentType_Data> docTypeList, ref string resultText) {
            // Reduce types are those with MovementInStock -1.
            docTypeList = this.ListDocumentType(-1);
        }

        public void ListInventoryName(int staffRoleID, int docTypeID, ref System.Collections.Generic.List<ListInventory_Data> listInventory, ref string resultText) {
            // Uses the module's invID, so inventory 1 gets every inventory and any other gets only
            // itself.
            listInventory = this.ToInventoryList(ClsWebInventory.Shops.GetInventoryView(this.objDB, this.objCnn, this.invID, staffRoleID));
        }

        public void ListInventoryViewForSelectInventory(int fromInvID, int docTypeID, ref System.Collections.Generic.List<ListInventory_Data> listInventory, ref string resultText) {
            // Every inventory except fromInvID, as transfer destinations.
            listInventory = this.ToInventoryList(ClsWebInventory.Shops.GetToInventoryView(this.objDB, this.objCnn, fromInvID, 0));
        }

        // The material of a code; its amount and unit are those of its row when the document holds it, else 0 in its default unit.
        public bool Material_GetMaterialByCode(string materialCode, Document_Data docData, ref System.Collections.Generic.List<ListMaterialDetail_Data> listMaterial, ref string resultText) {
            // The LEFT JOIN keeps a material that has no default unit, and its UnitID then comes
            // back as NULL.
            System.Data.DataTable dt = this.objDB.List("SELECT m.MaterialID, m.MaterialName, u.UnitID FROM materials m LEFT JOIN materialunit u ON u.MaterialID = m.MaterialID AND u.IsDefault = 1 WHERE m.MaterialCode = @p0", this.objCnn, materialCode);
            if ((dt.Rows.Count == 0)) {
                resultText = "No material with code " + materialCode;
                return false;
            }
            ListMaterialDetail_Data material = new ListMaterialDetail_Data();
            material.MaterialID = System.Convert.ToInt32(dt.Rows[0]["MaterialID"]);
            material.MaterialName = System.Convert.ToString(dt.Rows[0]["MaterialName"]);
            // A missing default unit becomes 0.
            material.AddUnitLargeID = (dt.Rows[0]["UnitID"] is System.DBNull) ? 0 : System.Convert.ToInt32(dt.Rows[0]["UnitID"]);
            // Find returns the first row of this material when the document holds several.
            DocDetail_Data held = docData.DocDetailList.Find(d => (d.MaterialID == material.MaterialID));
            if ((held != null)) {
                material.AddAmount = held.Amount;
                material.AddUnitLargeID = held.UnitID;
            }
            // Appended to the list passed in, which is not cleared.
            listMaterial.Add(material);
            return true;
        }

        public System.Collections.Generic.List<MaterialUnitForDocDetail_Data> GetMaterialUnitNameForAddUpdateDocDetail(Document_Data docData, int editDocDetailID, int materialID, bool forTransfer, int shopID) {
            System.Collections.Generic.List<MaterialUnitForDocDetail_Data> list = new System.Collections.Generic.List<MaterialUnitForDocDetail_Data>();
            // Every unit of the material, ordered by UnitID, with the ratios used for base-unit
            // conversion.
            foreach (System.Data.DataRow row in this.objDB.List("SELECT * FROM materialunit WHERE MaterialID = @p0 ORDER BY UnitID", this.objCnn, materialID).Rows) {
                MaterialUnitForDocDetail_Data unit = new MaterialUnitForDocDetail_Data();
                unit.UnitLargeID = System.Convert.ToInt32(row["UnitID"]);
                unit.UnitLargeName = System.Convert.ToString(row["UnitName"]);
                unit.UnitLargeRatio = System.Convert.ToDecimal(row["UnitLargeRatio"]);
                unit.UnitSmallRatio = System.Convert.ToDecimal(row["UnitSmallRatio"]);
                unit.IsDefault = System.Convert.ToBoolean(row["IsDefault"]);
                list.Add(unit);
            }
            return list;
        }

        public bool AddDocDetailForTransferRequest(ref Document_Data docData, int materialID, decimal amount, int unitID, string text1, decimal number1, decimal number2, decimal number3, decimal number4, decimal number5, decimal number6, decimal number7, string extraText1, string text2, string text3, string text4, string text5, ref string resultText) {
            // Checks that the document is working (1), the amount is above 0, and the unit belongs
            // to the material.
            if (!this.CheckDocDetail(docData, materialID, amount, unitID, ref resultText)) {
                return false;
            }
            this.objDB.Execute("INSERT INTO docdetail (DocumentID, MaterialID, UnitID, Amount, ExtraText1) VALUES (@p0, @p1, @p2, @p3, @p4)", this.objCnn, docData.DocumentID, materialID, unitID, amount, extraText1);
            // The reload puts the new row, with its new DocDetailID, into DocDetailList.
            return this.Reload(ref docData, ref resultText);
        }

        public bool UpdateDocDetailForTransferRequest(ref Document_Data docData, int indexList, int materialID, decimal amount, int unitID, string text1, decimal number1, decimal number2, decimal number3, decimal number4, decimal number5, decimal number6, decimal number7, string extraText1, string text2, string text3, string text4, string text5, ref string resultText) {
            // indexList is a zero-based position in DocDetailList. Its message counts from 1, so
            // index 0 is "Row 1".
            if (((indexList < 0) || (indexList >= docData.DocDetailList.Count))) {
                resultText = "Row " + (indexList + 1) + " is not in the document";
                return false;
            }
            if (!this.CheckDocDetail(docData, materialID, amount, unitID, ref resultText)) {
                return false;
            }
            // The row is updated by its DocDetailID, so DocDetailList must be the one last loaded
            // for this document.
            this.objDB.Execute("UPDATE docdetail SET MaterialID = @p0, UnitID = @p1, Amount = @p2, ExtraText1 = @p3 WHERE DocDetailID = @p4", this.objCnn, materialID, unitID, amount, extraText1, docData.DocDetailList[indexList].DocDetailID);
            return this.Reload(ref docData, ref resultText);
        }

        public bool DeleteDocDetail(int[] docDetailIDs, ref Document_Data docData, ref string resultText) {
            if (!this.CheckStatus(docData, "changed", ref resultText, 1)) {
                return false;
            }
            // The IDs are passed as one comma-separated string for FIND_IN_SET. The DocumentID
            // condition keeps rows of other documents out.
            this.objDB.Execute("DELETE FROM docdetail WHERE DocumentID = @p0 AND FIND_IN_SET(DocDetailID, @p1)", this.objCnn, docData.DocumentID, string.Join(",", System.Array.ConvertAll(docDetailIDs, id => id.ToString())));
            return this.Reload(ref docData, ref resultText);
        }

        private bool CheckDocDetail(Document_Data docData, int materialID, decimal amount, int unitID, ref string resultText) {
            // Rows may be changed only while the document is working (1).
            if (!this.CheckStatus(docData, "changed", ref resultText, 1)) {
                return false;
            }
            // Zero and negative amounts are refused.
            if ((amount <= 0)) {
                resultText = "The amount must be more than 0";
                return false;
            }
            // The unit must be one of this material's units, as rows are later converted by that
            // unit's ratios.
            if ((this.objDB.List("SELECT 1 FROM materialunit WHERE MaterialID = @p0 AND UnitID = @p1", this.objCnn, materialID, unitID).Rows.Count == 0)) {
                resultText = "Unit " + unitID + " is not a unit of material " + materialID;
                return false;
            }
            return true;
        }

        private bool CheckStatus(Document_Data docData, string action, ref string resultText, params int[] allowedStatus) {
            // The params list holds the statuses in which the action is allowed. For example,
            // Cancel passes 0, 1 and 2.
            if ((System.Array.IndexOf(allowedStatus, docData.DocumentStatus) < 0)) {
                resultText = "A document in status " + docData.DocumentStatus + " cannot be " + action;
                return false;
            }
            return true;
        }

        // One UPDATE of the document's columns, the values bound to @p0, @p1, ..., then the document read again.
        private bool UpdateDocument(ref Document_Data docData, string assignments, ref string resultText, params object[] values) {
            // The caller's values take @p0 to @p(n-1), and DocumentID is bound last, as @pn.
            object[] bound = new object[(values.Length + 1)];
            values.CopyTo(bound, 0);
            bound[values.Length] = docData.DocumentID;
            // With two values, assignments use @p0 and @p1, and the WHERE clause becomes
            // "DocumentID = @p2".
            this.objDB.Execute("UPDATE document SET " + assignments + " WHERE DocumentID = @p" + values.Length, this.objCnn, bound);
            return this.Reload(ref docData, ref resultText);
        }

        private bool Reload(ref Document_Data docData, ref string resultText) {
            // Finds the document again under DocumentShopID, so that field must match its stored
            // inventory.
            return this.LoadDocumentDetail(docData.DocumentID, docData.DocumentShopID, false, 0, 0, ref docData, ref resultText);
        }

        private System.Collections.Generic.List<AddReduceDocumentType_Data> ListDocumentType(int movementInStock) {
            System.Collections.Generic.List<AddReduceDocumentType_Data> list = new System.Collections.Generic.List<AddReduceDocumentType_Data>();
            // Document types whose MovementInStock equals the given value, ordered by ID.
            foreach (System.Data.DataRow row in this.objDB.List("SELECT DocumentTypeID, DocumentTypeName FROM documenttype WHERE MovementInStock = @p0 ORDER BY DocumentTypeID", this.objCnn, movementInStock).Rows) {
                AddReduceDocumentType_Data docType = new AddReduceDocumentType_Data();
                docType.DocumentTypeID = System.Convert.ToInt32(row["DocumentTypeID"]);
                docType.DocumentTypeName = System.Convert.ToString(row["DocumentTypeName"]);
                list.Add(docType);
            }
            return list;
        }

        private System.Collections.Generic.List<ListInventory_Data> ToInventoryList(System.Collections.Generic.List<ClsWebInventory.Shop_Data> listShop) {
            // Maps the shop fields onto the inventory ID and name, in the same order.
            return listShop.ConvertAll(shop => new ListInventory_Data { InventoryID = shop.ProductLevelID, InventoryName = shop.ProductLevelName });
        }
    }
}
