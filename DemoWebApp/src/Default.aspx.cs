/*
 * Code-behind for a demo page built around the autocomplete control `suggestor1`. On every load it
 * labels the page with the name and version of the assembly that defines `AutoCompleteControl`.
 * When `ShowLastUsedWords` is set, it also lists the words with ids 1–3. A button click, an item
 * selection or an item deletion all go through `GetValues`. That method reads the selected ids and
 * typed-in values from the control and looks the ids up in the shared static
 * `StaticDatasource.MyDatasource`. It then rebinds `dataRepeater`, fills the labels and refreshes
 * `UpdatePanel1`.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AutoCompleteControl;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DemoWebApp
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Load runs on every request, postbacks included, so this binding happens first and
            // any event handler that follows rebinds the repeater with the selection.
            if(suggestor1.ShowLastUsedWords)
            {
                SetLastUsedWords();
            }

            Assembly info = Assembly.GetAssembly(typeof(AutoCompleteControl.AutoCompleteControl));
            versionLabel.Text = string.Empty;
            versionLabel.Text = string.Format("{0} v {1}.{2}.{3}", info.GetName().Name, info.GetName().Version.Major, info.GetName().Version.Minor, info.GetName().Version.Build); 
        }

        private void SetLastUsedWords()
        {
            if(suggestor1.ShowLastUsedWords)
            {
                // `WordId <= 3` keeps the words with ids 1, 2 and 3.
                suggestor1.LastUsedWordList = StaticDatasource.MyDatasource.Where(d => d.WordId <= 3).ToList();
                dataRepeater.DataSource = suggestor1.LastUsedWordList;
                dataRepeater.DataBind();
            }
            else
            {
                dataRepeater.DataSource = null;
                dataRepeater.DataBind();
            }
        }

        protected void getValuesButton_Click(object sender, EventArgs e)
        {
            GetValues();
        }

        private void GetValues()
        {
            List<int> selectedValues = suggestor1.ValuesAsInt;
            List<string> addedValues = suggestor1.AddedValues;

            // Result order follows the datasource, not the selection: selected [5, 2] lists word
            // 2, then word 5; ids absent from the list are dropped.
            IEnumerable<Word> selectedWords = StaticDatasource.MyDatasource.Where(w => selectedValues.Contains(w.WordId));

            dataRepeater.DataSource = selectedWords.ToList();
            dataRepeater.DataBind();

            // Selected ids [2, 5] give "2, 5"; an empty selection gives an empty label.
            selectedValsLabel.Text = string.Join(", ", selectedValues.Select(x => x.ToString()).ToArray());
            // Added values are free text from the user, so they are HTML-encoded; the integer ids
            // above need no encoding.
            newlyAddedValsLabel.Text = HttpUtility.HtmlEncode(string.Join(", ", addedValues.ToArray()));
            timerLabel.Text = DateTime.Now.ToString();

            UpdatePanel1.Update();
        }

        protected void suggestor1_ItemSelected(object sender, EventArgs e)
        {
            GetValues();
        }

        protected void suggestor1_ItemDeleted(object sender, EventArgs e)
        {
            GetValues();
        }

    }
}
