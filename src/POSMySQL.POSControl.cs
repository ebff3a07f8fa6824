/*
 * A thin ADO.NET layer over MySQL plus a display-format setting. CDBUtil opens a connection from
 * the POSDB connection string. List and Execute both build their command in Command, binding each
 * extra argument by position to @p0, @p1, ..., so SQL text must name its parameters that way.
 * FormatClass carries the material quantity format, which FormatParam overwrites from the property
 * table.
 */
namespace POSMySQL.POSControl {
    public class CDBUtil {
        public MySql.Data.MySqlClient.MySqlConnection EstablishConnection() {
            // The connection string is read from the POSDB entry in the configuration file.
            MySql.Data.MySqlClient.MySqlConnection cnn = new MySql.Data.MySqlClient.MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["POSDB"].ConnectionString);
            // Returned open. The caller owns the connection and closes it.
            cnn.Open();
            return cnn;
        }

        public System.Data.DataTable List(string sql, MySql.Data.MySqlClient.MySqlConnection objCnn, params object[] values) {
            System.Data.DataTable dt = new System.Data.DataTable();
            // The adapter runs the command and copies all result rows into a new DataTable. With
            // no rows, the table is empty.
            using (MySql.Data.MySqlClient.MySqlDataAdapter adapter = new MySql.Data.MySqlClient.MySqlDataAdapter(this.Command(sql, objCnn, values))) {
                adapter.Fill(dt);
            }
            return dt;
        }

        public int Execute(string sql, MySql.Data.MySqlClient.MySqlConnection objCnn, params object[] values) {
            // Needs an open connection, and returns the number of rows affected.
            return this.Command(sql, objCnn, values).ExecuteNonQuery();
        }

        // Values are bound in order to @p0, @p1, ...
        private MySql.Data.MySqlClient.MySqlCommand Command(string sql, MySql.Data.MySqlClient.MySqlConnection objCnn, object[] values) {
            MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(sql, objCnn);
            for (int i = 0; (i <= (values.Length - 1)); i++) {
                // Value i is bound as @p{i}, so the first argument is @p0.
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }
    }

    public class FormatClass {
        /// <summary>
        /// The default shows 1234.5 as 1,234.50.
        /// </summary>
        public string MaterialQtyFormat = "#,##0.00";
    }

    public class UtilityFunction {
        public void FormatParam(ref FormatClass formatObject, int langID, MySql.Data.MySqlClient.MySqlConnection objCnn) {
            // Only the first property row is read. With none, the format keeps its current value.
            System.Data.DataTable dt = new CDBUtil().List("SELECT MaterialQtyFormat FROM property", objCnn);
            if ((dt.Rows.Count > 0)) {
                formatObject.MaterialQtyFormat = System.Convert.ToString(dt.Rows[0]["MaterialQtyFormat"]);
            }
        }
    }
}
