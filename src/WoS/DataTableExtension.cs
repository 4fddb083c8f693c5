using System;
using GameFramework.DataTable;
using UnityGameFramework.Runtime;

namespace WoS
{
    public static class DataTableExtension
    {
        private static readonly string[] ColumnSplit = new string[] { "\t" };

        /// <summary>
        /// Loads a data table from its asset. One row type may have several tables told apart by name.
        /// </summary>
        public static void LoadDataTable<T>(this DataTableComponent dataTableComponent, string dataTableName, string name = "") where T : class, IDataRow, new()
        {
            dataTableComponent.CreateDataTable<T>(name, AssetUtility.GetDataTableAsset(dataTableName));
        }

        /// <summary>
        /// Columns are separated by tabs; the first one of each row is left blank.
        /// </summary>
        public static string[] SplitDataRow(string dataRowText)
        {
            return dataRowText.Split(ColumnSplit, StringSplitOptions.None);
        }
    }
}
