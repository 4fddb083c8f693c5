namespace WoS
{
    /// <summary>
    /// One row of a scene table; only its id is read.
    /// </summary>
    public class DRScene : GameFramework.DataTable.IDataRow
    {
        public int Id
        {
            get;
            protected set;
        }

        public void ParseDataRow(string dataRowText)
        {
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);
            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
        }
    }
}
