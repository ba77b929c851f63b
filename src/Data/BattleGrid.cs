/*
 * Describes a battle map as table-row data: BattleGrid holds the map id, remark, layout type, a
 * centre position and rotation, and a list of CellData cells. Each CellData gives one cell its
 * position, integer coordinate, number, walkable and display flags and element. The FieldOrder and
 * FieldConverter attributes on BattleGrid control how the row's columns are parsed, and the JSON
 * converters on CellData control how each cell's vectors are serialized.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fenratro.Data
{
	public class CellData
	{
		[JsonConverter(typeof(Vector3JsonConverter))]
		[DisplayName("格子的位置")]
		public Vector3 Pos { get; set; } = Vector3.zero;

		[JsonConverter(typeof(Vector2JsonConverter))]
		[DisplayName("格子的座標")]
		public Vector2 Coord { get; set; } = Vector2.zero;

		[DisplayName("格子的編號")]
		public int CellNumber { get; set; } = 0;

		[DisplayName("是否可以移動")]
		public bool Walkable { get; set; } = true;

		[DisplayName("是否顯示")]
		public bool InActive { get; set; } = true;

		[DisplayName("五行單位")]
		public Element Element { get; set; } = Element.None;

        /// <summary>
        /// Builds a three-part key whose parts always sum to zero, because the third is the negated
        /// sum of the first two. The int casts truncate toward zero, so Coord (2, -1) gives
        /// "2,-1,-1" and Coord (1.7, 0) gives "1,0,-1".
        /// </summary>
        public string GetKey ()
        {
            int x = (int)Coord.x;
            int y = (int)Coord.y;
            int z = -(int)Coord.x - (int)Coord.y;

            return string.Format ("{0},{1},{2}", x, y, z);
        }
	}

	public class BattleGrid : Item
	{
		[FieldOrder (5)]
		[DisplayName("場景編號")]
		public string MapId;
		[DisplayName("備註")]
		[FieldOrder(8)]
		public string Remark;
		[DisplayName("格子方向")]
		[FieldOrder(10)]
		public int LayoutType;


		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Vector3 position;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private Vector3 eulerAngles = Vector3.zero;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<CellData> allCells = new List<CellData>();

		[FieldOrder(20)]
		[DisplayName("中心點的位置")]
		[FieldConverter(typeof(Vector3Converter))]
		public Vector3 Position
		{
			get { return position; }
			set
			{
				// Each setter returns early on an equal value, so listeners are notified only on a
				// real change.
				if(position == value) return;
				position = value;
				OnPropertyChanged(nameof(Position));
			}
		}
		[DisplayName("中心點的方向")]
		[FieldOrder(30)]
		[FieldConverter(typeof(Vector3Converter))]
		public Vector3 EulerAngles
		{
			get { return eulerAngles; }
			set
			{
				if (eulerAngles == value) return;
				eulerAngles = value;
				OnPropertyChanged(nameof(EulerAngles));
			}
		}
		[DisplayName("所有格子的資料")]
		[FieldOrder(40)]
		[FieldConverter(typeof(CellDataConverter))]
		public List<CellData> AllCells
		{
			get { return allCells; }
			set
			{
				// This compares list references, so adding or removing cells in the current list
				// raises no notification; only assigning a different list does.
				if (allCells == value) return;
				allCells = value;
				OnPropertyChanged(nameof(AllCells));
			}
		}
	}
}
