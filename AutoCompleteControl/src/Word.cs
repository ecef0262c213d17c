namespace AutoCompleteControl
{
    /// <summary>
    /// Plain data holder pairing an integer id with text and a dirty flag; each constructor sets
    /// only the members it is given, so the rest keep their defaults of 0, null and false.
    /// </summary>
    public class Word
    {
        #region Defaults

        public Word()
        {

        }

        public Word(int wordId)
        {
            WordId = wordId;
        }

        public Word(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Chosen only for a bool argument, so new Word(true) gives WordId 0, Text null and IsDirty
        /// true.
        /// </summary>
        public Word(bool isDirty)
        {
            IsDirty = isDirty;
        }

        public Word(int wordId, string text)
        {
            WordId = wordId;
            Text = text;
        }

        public Word(int wordId, string text, bool isDirty)
        {
            WordId = wordId;
            Text = text;
            IsDirty = isDirty;
        }
        #endregion
        
        #region Properties

        /// <summary>
        /// The WordId
        /// </summary>
        public int WordId
        {
            get;
            set;
        }

        /// <summary>
        /// The Text
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether this Word object is 'dirty' or not
        /// </summary>
        public bool IsDirty
        {
            // Setting WordId or Text does not change this flag; callers must set it themselves.
            get;
            set;
        }

        #endregion
    }
}
