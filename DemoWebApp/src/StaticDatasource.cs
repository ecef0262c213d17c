/*
 * Holds the in-memory word list used by the page and the web service: fourteen `Word` entries with
 * ids 1–14, all with `IsDirty` false. The list lives in a static property, so every request shares
 * it. Each construction of the class replaces that list with a fresh copy.
 */
using System.Collections.Generic;
using AutoCompleteControl;

namespace DemoWebApp
{
    public class StaticDatasource
    {
        /// <summary>
        /// Static and settable: it stays null until a `StaticDatasource` is constructed or
        /// something assigns it.
        /// </summary>
        public static List<Word> MyDatasource { get; set; }
        public StaticDatasource()
        {
            // Ids are unique and run 1–14; the page treats ids 1–3 as last-used words, and the
            // service sends each id as the suggestion value.
            MyDatasource = new List<Word>(){
                new Word(){Text = "Edward Norton", WordId = 1, IsDirty = false},
                new Word(){Text = "Brad Pitt", WordId = 2, IsDirty = false},
                new Word(){Text = "Britney Spears", WordId = 3, IsDirty = false},
                new Word(){Text = "James Hetfield", WordId = 4, IsDirty = false},
                new Word(){Text = "Keanu Reeves", WordId = 5, IsDirty = false},
                new Word(){Text = "Kevin Spacey", WordId = 6, IsDirty = false},
                new Word(){Text = "Al Pacino", WordId = 7, IsDirty = false},
                new Word(){Text = "Charliz Theron", WordId = 8, IsDirty = false},
                new Word(){Text = "Kate Moss", WordId = 9, IsDirty = false},
                new Word(){Text = "Michael Jackson", WordId = 10, IsDirty = false},
                new Word(){Text = "Madonna", WordId = 11, IsDirty = false},
                new Word(){Text = "Eminem", WordId = 12, IsDirty = false},
                new Word(){Text = "Jennifer Lopez", WordId = 13, IsDirty = false},
                new Word(){Text = "Christia Aguilera", WordId = 14, IsDirty = false}
            }; 
        }
    }
}
