/*
 * Turns one row of the spell data table into an id, name, duration, cost, cooldown, unlock level
 * and description. SpellData uses the Duration of the row whose id matches its type id.
 */
namespace WoS
{
    public class DRSpell : GameFramework.DataTable.IDataRow
    {
        public DRSpell()
        {
        }

        public int Id
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public float Duration
        {
            get;
            private set;
        }

        public float Cost
        {
            get;
            private set;
        }

        public float CoolDown
        {
            get;
            private set;
        }

        public int AvailableLevel
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public void ParseDataRow(string dataRowText)
        {
            // After skipping column 0, the values are read by position from column 1 (Id) to
            // column 7 (Description), so a row needs eight columns. A shorter row throws
            // IndexOutOfRangeException, and a non-numeric value in a number column throws
            // FormatException.
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);
            int index = 0;
            index++;
            Id = int.Parse(columnTexts[index++]);
            // Name and Description are taken as split, without any parsing.
            Name = columnTexts[index++];
            Duration = float.Parse(columnTexts[index++]);
            Cost = float.Parse(columnTexts[index++]);
            CoolDown = float.Parse(columnTexts[index++]);
            AvailableLevel = int.Parse(columnTexts[index++]);
            Description = columnTexts[index++];
        }
    }
}
