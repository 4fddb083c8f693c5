/*
 * Turns one row of a soldier data table into stats: base attack, defense and HP, attack range,
 * move and attack speed, view angle and range, price and unlock level. It also reads attack and HP
 * for two higher levels and the two prices to reach them. The level getters map a level of 0, 1 or
 * 2 to the matching column. SoldierData calls them with the level stored in PlayerData.
 */
namespace WoS
{
    public class DRSoldier : GameFramework.DataTable.IDataRow
    {
        public DRSoldier()
        {
        }

        public int Id
        {
            get;
            protected set;
        }

        public float Attack
        {
            get;
            private set;
        }

        public float Defense
        {
            get;
            private set;
        }

        public float HP
        {
            get;
            private set;
        }

        public float AttackRange
        {
            get;
            private set;
        }

        public float MoveSpeed
        {
            get;
            private set;
        }

        public float AttackSpeed
        {
            get;
            private set;
        }

        public float ViewAngle
        {
            get;
            private set;
        }

        public float ViewRange
        {
            get;
            private set;
        }

        public float Price
        {
            get;
            private set;
        }

        public int AvailableLevel
        {
            get;
            private set;
        }

        public float Attack_1
        {
            get;
            private set;
        }

        public float Attack_2
        {
            get;
            private set;
        }

        public float HP_1
        {
            get;
            private set;
        }

        public float HP_2
        {
            get;
            private set;
        }

        public int UpgradePrice_1
        {
            get;
            private set;
        }

        public int UpgradePrice_2
        {
            get;
            private set;
        }

        public void ParseDataRow(string dataRowText)
        {
            // Columns are read by position only, so the table's column order must match this
            // sequence. A row needs 19 columns, or indexing throws IndexOutOfRangeException, and a
            // text that is not a number makes Parse throw FormatException.
            string[] columnTexts = DataTableExtension.SplitDataRow(dataRowText);
            int index = 0;
            // Column 0 is skipped, so the id comes from column 1.
            index++;
            Id = int.Parse(columnTexts[index++]);
            // Column 2 is skipped too, so Attack comes from column 3 and the last value,
            // UpgradePrice_2, from column 18.
            index++;
            Attack = float.Parse(columnTexts[index++]);
            Defense = float.Parse(columnTexts[index++]);
            HP = float.Parse(columnTexts[index++]);
            AttackRange = float.Parse(columnTexts[index++]);
            MoveSpeed = float.Parse(columnTexts[index++]);
            AttackSpeed = float.Parse(columnTexts[index++]);
            ViewAngle = float.Parse(columnTexts[index++]);
            ViewRange = float.Parse(columnTexts[index++]);
            Price = float.Parse(columnTexts[index++]);
            AvailableLevel = int.Parse(columnTexts[index++]);
            Attack_1 = float.Parse(columnTexts[index++]);
            Attack_2 = float.Parse(columnTexts[index++]);
            HP_1 = float.Parse(columnTexts[index++]);
            HP_2 = float.Parse(columnTexts[index++]);
            UpgradePrice_1 = int.Parse(columnTexts[index++]);
            UpgradePrice_2 = int.Parse(columnTexts[index++]);
        }

        /// <summary>
        /// Maps a level to its attack column: 0 gives Attack, 1 gives Attack_1 and 2 gives
        /// Attack_2. Any other level matches no case and returns 0.
        /// </summary>
        public float GetAttackValue(int level)
        {
            float value = 0;

            switch (level)
            {
                case 0:
                    value = Attack;
                    break;
                case 1:
                    value = Attack_1;
                    break;
                case 2:
                    value = Attack_2;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Same mapping as GetAttackValue for HP: 0, 1 and 2 give HP, HP_1 and HP_2, and any other
        /// level returns 0.
        /// </summary>
        public float GetHPValue(int level)
        {
            float value = 0f;

            switch (level)
            {
                case 0:
                    value = HP;
                    break;
                case 1:
                    value = HP_1;
                    break;
                case 2:
                    value = HP_2;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Gives the price of the next upgrade from currentLevel: 0 costs UpgradePrice_1 and 1
        /// costs UpgradePrice_2. Level 2 returns the fixed 99999 rather than a column, and any
        /// other level returns 0.
        /// </summary>
        public int GetUpgradePrice(int currentLevel)
        {
            int value = 0;

            switch (currentLevel)
            {
                case 0:
                    value = UpgradePrice_1;
                    break;
                case 1:
                    value = UpgradePrice_2;
                    break;
                case 2:
                    value = 99999;
                    break;
            }

            return value;
        }
		
		
		private void AvoidJIT()
        {
            new System.Collections.Generic.Dictionary<int, DRScene>();
        }
    }
}
