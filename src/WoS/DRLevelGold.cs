namespace WoS
{
    /// <summary>
    /// One row of the level gold table, one a level in level order: the gold to place soldiers with and the diamonds a win pays.
    /// </summary>
    public class DRLevelGold : GameFramework.DataTable.IDataRow
    {
        public int Id
        {
            get;
            protected set;
        }

        public int Gold
        {
            get;
            private set;
        }

        public int Diamond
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
            Gold = int.Parse(columnTexts[index++]);
            Diamond = int.Parse(columnTexts[index++]);
        }
    }
}
