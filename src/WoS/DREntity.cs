namespace WoS
{
    /// <summary>
    /// One row of the entity table: the asset that shows an entity type.
    /// </summary>
    public class DREntity : GameFramework.DataTable.IDataRow
    {
        public int Id
        {
            get;
            protected set;
        }

        public string AssetName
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
            AssetName = columnTexts[index++];
        }
    }
}
