namespace Translations
{
    /// <summary>
    /// One key of a text table with its text in each of the six languages.
    /// </summary>
    public class Row
    {
        public string ID;
        public string en;
        public string fr;
        public string es;
        public string it;
        public string pl;
        public string pt;

        public Row(string ID, string en, string fr, string es, string it, string pl, string pt)
        {
            this.ID = ID;
            this.en = en;
            this.fr = fr;
            this.es = es;
            this.it = it;
            this.pl = pl;
            this.pt = pt;
        }
    }
}
