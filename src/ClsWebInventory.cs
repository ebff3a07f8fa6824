/*
 * Read-side helpers for an inventory web front end: lookup lists for drop-downs, inventory and
 * staff lookups, and a stock-on-hand query. Every database call goes through CDBUtil.List with the
 * caller's open MySqlConnection, and the arguments are bound in order as @p0, @p1, ... The
 * inventory queries share one SELECT that aliases the inventory columns to the names ToShopList
 * reads. Stock on hand is summed from approved document rows and converted to base units with each
 * row's unit ratios. The classes hold no state, and every method is static.
 */
namespace ClsWebInventory {
    public class Shop_Data {
        public int ProductLevelID;
        public string ProductLevelName;
    }

    public class PropertyValue_Data {
        public int AllowTranferWhenNoMaterialInStock;
    }

    public class ListItem_Data {
        public int Value;
        public string Text;
    }

    public class DropDownListDate_Data {
        public string Text;
        public int Value;
    }

    public class Staff_Data {
        public string StaffFirstName;
        public string StaffLastName;
    }

    public class Documents {
        public enum AddReduceDocType {
            AddStock = 1,
            ReduceStock = 2,
        }

        // The button greys itself out once clicked and still posts back.
        public static void ClickOnceButton(ref System.Web.UI.Page page, ref System.Web.UI.HtmlControls.HtmlButton button) {
            // HtmlButton adds its own __doPostBack call behind this script.
            button.Attributes["onclick"] = "this.disabled=true;";
        }

        /// <summary>
        /// Status choices in document-status order. Values 0, 1, 2 and 99 are paired by index with
        /// the names. langID 1 picks the first name array and any other langID the English one.
        /// These are the same codes the document module's status checks use.
        /// </summary>
        public static System.Collections.Generic.List<ListItem_Data> Status(int langID) {
            string[] names = (langID == 1) ? new string[] { "เอกสารใหม่", "กำลังดำเนินการ", "อนุมัติแล้ว", "ยกเลิก" } : new string[] { "New", "Working", "Approved", "Cancelled" };
            // Must stay the same length as each names array, since both are read with the same
            // index.
            int[] values = new int[] { 0, 1, 2, 99 };
            System.Collections.Generic.List<ListItem_Data> list = new System.Collections.Generic.List<ListItem_Data>();
            for (int i = 0; (i <= (values.Length - 1)); i++) {
                ListItem_Data item = new ListItem_Data();
                item.Value = values[i];
                item.Text = names[i];
                list.Add(item);
            }
            return list;
        }

        // Stock on hand (productid, qty) in base units of the materials in an inventory as of toDate:
        // the rows of its approved documents, each amount turned into base units, added or taken by its type.
        public static System.Data.DataTable CreateDummyCurrentStockByMaterial(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn, System.DateTime fromDate, System.DateTime toDate, int shopID, string materialIDs) {
            // Each row adds Amount * UnitSmallRatio / UnitLargeRatio * MovementInStock. For
            // example, 3 of a unit with small ratio 12 and large ratio 1, in a type with
            // MovementInStock -1, gives -36. Only status-2 documents dated on or before
            // toDate.Date count. materialIDs is matched as a comma-separated list by FIND_IN_SET,
            // and a material with no such rows gets no row at all.
            return objDB.List("SELECT d.MaterialID AS productid, SUM(d.Amount * u.UnitSmallRatio / u.UnitLargeRatio * t.MovementInStock) AS qty " + 
                "FROM docdetail d JOIN document h ON h.DocumentID = d.DocumentID JOIN documenttype t ON t.DocumentTypeID = h.DocumentTypeID " + 
                "JOIN materialunit u ON u.MaterialID = d.MaterialID AND u.UnitID = d.UnitID " + 
                "WHERE h.DocumentStatus = 2 AND h.InventoryID = @p0 AND h.DocumentDate <= @p1 AND FIND_IN_SET(d.MaterialID, @p2) GROUP BY d.MaterialID", objCnn, shopID, toDate.Date, materialIDs);
        }
    }

    public class Shops {
        /// <summary>
        /// Ends in a space so a WHERE or ORDER BY clause can be appended. The aliases are the
        /// column names ToShopList reads.
        /// </summary>
        private const string InventorySql = "SELECT InventoryID AS ProductLevelID, InventoryName AS ProductLevelName FROM inventory ";

        // The inventories, and the database they are kept in.
        public static void InventoryDefault(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn, int staffRoleID, ref System.Collections.Generic.List<Shop_Data> listShop, ref string DBName) {
            // Always the full list ordered by ID. DBName is the current database of the open
            // connection.
            listShop = ToShopList(objDB.List(InventorySql + "ORDER BY InventoryID", objCnn));
            DBName = objCnn.Database;
        }

        public static PropertyValue_Data GetPropertyValue(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn) {
            PropertyValue_Data data = new PropertyValue_Data();
            System.Data.DataTable dt = objDB.List("SELECT AllowTranferWhenNoMaterialInStock FROM property", objCnn);
            // With no property row the flag keeps its default of 0.
            if ((dt.Rows.Count > 0)) {
                data.AllowTranferWhenNoMaterialInStock = System.Convert.ToInt32(dt.Rows[0]["AllowTranferWhenNoMaterialInStock"]);
            }
            return data;
        }

        // The head office (inventory 1) sees every inventory, a branch only itself.
        public static System.Collections.Generic.List<Shop_Data> GetInventoryView(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn, int invID, int staffRoleID) {
            // @p0 appears twice in the SQL but is bound once. invID 1 makes the first test true
            // for every row. invID 3 keeps only inventory 3.
            return ToShopList(objDB.List(InventorySql + "WHERE @p0 = 1 OR InventoryID = @p0 ORDER BY InventoryID", objCnn, invID));
        }

        public static System.Collections.Generic.List<Shop_Data> GetToInventoryView(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn, int fromInvID, int staffRoleID) {
            // The destination choices are every inventory except the source. For fromInvID 2,
            // inventories 1, 3, 4 and so on are returned.
            return ToShopList(objDB.List(InventorySql + "WHERE InventoryID <> @p0 ORDER BY InventoryID", objCnn, fromInvID));
        }

        /// <summary>
        /// Any table passed in must carry ProductLevelID and ProductLevelName columns, as
        /// InventorySql's aliases provide.
        /// </summary>
        private static System.Collections.Generic.List<Shop_Data> ToShopList(System.Data.DataTable dt) {
            System.Collections.Generic.List<Shop_Data> list = new System.Collections.Generic.List<Shop_Data>();
            foreach (System.Data.DataRow row in dt.Rows) {
                Shop_Data shop = new Shop_Data();
                shop.ProductLevelID = System.Convert.ToInt32(row["ProductLevelID"]);
                shop.ProductLevelName = System.Convert.ToString(row["ProductLevelName"]);
                list.Add(shop);
            }
            return list;
        }

        // Each list starts with a -1 item, "no date".
        public class DropDownListDate {
            public static System.Collections.Generic.List<DropDownListDate_Data> Year(int langID, int yearsBack, int yearsAhead) {
                // With no texts and a count of 0, Items returns just the "--" item, so the years
                // follow it.
                System.Collections.Generic.List<DropDownListDate_Data> list = Items(new string[0], 0);
                // Inclusive on both ends. With the current year 2024, yearsBack 2 and yearsAhead
                // 1, the years are 2022 to 2025, giving four items after "--".
                for (int year = (System.DateTime.Now.Year - yearsBack); (year <= (System.DateTime.Now.Year + yearsAhead)); year++) {
                    // The value stays the calendar year and only the text changes. For langID 1,
                    // 2024 is shown as 2567.
                    list.Add(Item(System.Convert.ToString((langID == 1) ? (year + 543) : year), year));
                }
                return list;
            }

            public static System.Collections.Generic.List<DropDownListDate_Data> Month(int langID) {
                // Mono's th-TH culture has no month names.
                string[] months = (langID == 1) ? new string[] { "มกราคม", "กุมภาพันธ์", "มีนาคม", "เมษายน", "พฤษภาคม", "มิถุนายน", "กรกฎาคม", "สิงหาคม", "กันยายน", "ตุลาคม", "พฤศจิกายน", "ธันวาคม" } : System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.MonthNames;
                // A count of 12 keeps the first 12 month names, with values 1 to 12.
                return Items(months, 12);
            }

            public static System.Collections.Generic.List<DropDownListDate_Data> Day(int langID) {
                // Fills texts "1" to "31" at indexes 0 to 30. Items then gives them values 1 to
                // 31.
                string[] days = new string[31];
                for (int day = 1; (day <= 31); day++) {
                    days[(day - 1)] = System.Convert.ToString(day);
                }
                return Items(days, 31);
            }

            /// <summary>
            /// texts must hold at least count entries. Entry i gets value i + 1, so values start at
            /// 1, right after the -1 "--" item.
            /// </summary>
            private static System.Collections.Generic.List<DropDownListDate_Data> Items(string[] texts, int count) {
                System.Collections.Generic.List<DropDownListDate_Data> list = new System.Collections.Generic.List<DropDownListDate_Data>();
                list.Add(Item("--", -1));
                for (int i = 0; (i <= (count - 1)); i++) {
                    list.Add(Item(texts[i], (i + 1)));
                }
                return list;
            }

            private static DropDownListDate_Data Item(string text, int value) {
                DropDownListDate_Data item = new DropDownListDate_Data();
                item.Text = text;
                item.Value = value;
                return item;
            }
        }
    }

    public class InventoryUtil {
        public static string GetLangText(System.Collections.Generic.List<pRoMiSeLanguage.Language_Data> listLangData, int index, string defaultText) {
            // Returns the entry at index only when it is in range and its Lang is non-empty. With
            // 5 entries, index 7 gives defaultText.
            if ((index < listLangData.Count) && !string.IsNullOrEmpty(listLangData[index].Lang)) {
                return listLangData[index].Lang;
            }
            return defaultText;
        }
    }

    public class Staffs {
        public static bool StaffInfo(POSMySQL.POSControl.CDBUtil objDB, MySql.Data.MySqlClient.MySqlConnection objCnn, int staffID, ref Staff_Data staffData, ref string resultText) {
            // The staff's name row. When it is missing, the method returns false with a message.
            System.Data.DataTable dt = objDB.List("SELECT StaffFirstName, StaffLastName FROM staffs WHERE StaffID = @p0", objCnn, staffID);
            if ((dt.Rows.Count == 0)) {
                resultText = "Staff " + staffID + " not found";
                return false;
            }
            // staffData must already be an instance. Its fields are filled in place and it is not
            // replaced. On success resultText is left as it was.
            staffData.StaffFirstName = System.Convert.ToString(dt.Rows[0]["StaffFirstName"]);
            staffData.StaffLastName = System.Convert.ToString(dt.Rows[0]["StaffLastName"]);
            return true;
        }
    }
}
