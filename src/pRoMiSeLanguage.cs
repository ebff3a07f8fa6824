/*
 * Reads every Text element of an XML file and keeps those whose Page, Group and LangID attributes
 * match and whose ID matches, or any ID when -1 is passed. It returns their contents as
 * Language_Data records in ascending ID order.
 */
namespace pRoMiSeLanguage {
    public class Language_Data {
        public string Lang;
    }

    public class pRoMiSeLanguage {
        // Texts of one page and group in one language, in index order; id -1 lists them all.
        // The file holds <Text Page=".." Group=".." ID=".." LangID="..">text</Text> entries.
        public static System.Collections.Generic.List<Language_Data> ListLangInfo(int page, int group, int id, int langID, string file) {
            System.Collections.Generic.List<Language_Data> list = new System.Collections.Generic.List<Language_Data>();
            // Turns backslashes into the platform separator and then halves doubled separators, so
            // on Linux "App\Data\\x.xml" becomes "App/Data/x.xml".
            file = file.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace(new string(System.IO.Path.DirectorySeparatorChar, 2), new string(System.IO.Path.DirectorySeparatorChar, 1));
            // Keyed by ID so the loop below yields texts in ascending ID order; a repeated ID
            // keeps the text of its last entry in the file.
            System.Collections.Generic.SortedDictionary<int, string> texts = new System.Collections.Generic.SortedDictionary<int, string>();
            foreach (System.Xml.Linq.XElement text in System.Xml.Linq.XDocument.Load(file).Root.Elements("Text")) {
                int textID = (int)text.Attribute("ID");
                if ((((int)text.Attribute("Page")) == page) && (((int)text.Attribute("Group")) == group) && (((int)text.Attribute("LangID")) == langID) && ((id == -1) || (textID == id))) {
                    texts[textID] = text.Value;
                }
            }
            foreach (System.Collections.Generic.KeyValuePair<int, string> text in texts) {
                Language_Data data = new Language_Data();
                data.Lang = text.Value;
                list.Add(data);
            }
            return list;
        }
    }
}
