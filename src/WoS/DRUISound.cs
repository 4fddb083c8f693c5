/*
 * Turns one row of a UI sound data table into an id, asset name, priority and volume.
 */
namespace WoS
{
    public class DRUISound : GameFramework.DataTable.IDataRow
    {
        public DRUISound()
        {
        }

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

        public int Priority
        {
            get;
            private set;
        }

        public float Volume
        {
            get;
            private set;
        }

        public void ParseDataRow(string dataRowText)
        {
            // Columns 0 and 2 are skipped, so the id comes from column 1 and the asset name,
            // priority and volume from columns 3 to 5. A row shorter than six columns throws
            // IndexOutOfRangeException.
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);
            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            index++;
            AssetName = columnTexts[index++];
            Priority = int.Parse(columnTexts[index++]);
            Volume = float.Parse(columnTexts[index++]);
        }
		
		private void AvoidJIT()
        {
            new System.Collections.Generic.Dictionary<int, DRUISound>();
        }
    }
}
