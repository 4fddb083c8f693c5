namespace WoS
{
    /// <summary>
    /// One row of the level table: how many soldiers of one type the bots field in a level. A level has several rows.
    /// </summary>
    public class DRLevel : GameFramework.DataTable.IDataRow
    {
        public int Id
        {
            get;
            protected set;
        }

        public int LevelId
        {
            get;
            private set;
        }

        public int SoldierId
        {
            get;
            private set;
        }

        public int Count
        {
            get;
            private set;
        }

        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);
            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            LevelId = int.Parse(columnTexts[index++]);
            SoldierId = int.Parse(columnTexts[index++]);
            Count = int.Parse(columnTexts[index++]);
        }
    }
}
