/*
 * Script-callable web service that feeds autocomplete suggestions from the shared
 * `StaticDatasource.MyDatasource`. `GetWordSuggestions` matches a case-insensitive substring,
 * packs each match as a text/id item through `AutoCompleteExtender.CreateAutoCompleteItem`, and
 * returns at most `count` items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using AutoCompleteControl;
using System.ComponentModel;

namespace DemoWebApp
{

    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class WebService1 : System.Web.Services.WebService
    {

        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        [WebMethod]
        public string[] GetWordSuggestions(string prefixText, int count, string contextKey)
        {
            // Matching is on any substring, not just the start: "an" matches any word containing
            // "an" or "AN".
            var matches =
                from w in StaticDatasource.MyDatasource.Where(w => w.Text.ToLower().Contains(prefixText.ToLower()))
                select new { WordId = w.WordId, Text = w.Text };

            var words = new List<string>();
            foreach (var m in matches)
            {
                words.Add(AjaxControlToolkit.AutoCompleteExtender.CreateAutoCompleteItem(m.Text, m.WordId.ToString()));
            }

            // Every match is formatted first; `Take(count)` then caps the array in datasource
            // order.
            return words.Skip(0).Take(count).ToArray();
        }


    }
}
