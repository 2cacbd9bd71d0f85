/*
 * Holds a fixed lookup of integer character code pairs, plus a type that pairs a char with a
 * position. ArabicTable fills its list once, in its private constructor, when ArabicMapper is
 * first read. Convert then scans that list to turn one code into another, and passes through any
 * code that has no pair.
 */
using System.Collections.Generic;

namespace I2.Loc
{
	/// <summary>
	/// One entry of the lookup: a source code and the code Convert returns for it.
	/// </summary>
	internal class ArabicMapping
	{
		public int from;

		public int to;

		public ArabicMapping(int argFrom, int argTo)
		{
			from = argFrom;
			to = argTo;
		}
	}
	internal class ArabicTable
	{
		/// <summary>
		/// This list is static and is filled only by the constructor, so it stays null until
		/// ArabicMapper has been read once.
		/// </summary>
		private static List<ArabicMapping> ArabicMapTable;

		private static ArabicTable thisTable;

		/// <summary>
		/// Creates the single instance on first access, which fills the table, and returns that
		/// same instance afterwards.
		/// </summary>
		internal static ArabicTable ArabicMapper => thisTable ?? (thisTable = new ArabicTable());

		private ArabicTable()
		{
			// Each source code appears once in the list, so the order affects only how long a
			// lookup takes.
			ArabicMapTable = new List<ArabicMapping>();
			ArabicMapTable.Add(new ArabicMapping(1569, 65152));
			ArabicMapTable.Add(new ArabicMapping(1575, 65165));
			ArabicMapTable.Add(new ArabicMapping(1571, 65155));
			ArabicMapTable.Add(new ArabicMapping(1572, 65157));
			ArabicMapTable.Add(new ArabicMapping(1573, 65159));
			ArabicMapTable.Add(new ArabicMapping(1609, 64508));
			ArabicMapTable.Add(new ArabicMapping(1574, 65161));
			ArabicMapTable.Add(new ArabicMapping(1576, 65167));
			ArabicMapTable.Add(new ArabicMapping(1578, 65173));
			ArabicMapTable.Add(new ArabicMapping(1579, 65177));
			ArabicMapTable.Add(new ArabicMapping(1580, 65181));
			ArabicMapTable.Add(new ArabicMapping(1581, 65185));
			ArabicMapTable.Add(new ArabicMapping(1582, 65189));
			ArabicMapTable.Add(new ArabicMapping(1583, 65193));
			ArabicMapTable.Add(new ArabicMapping(1584, 65195));
			ArabicMapTable.Add(new ArabicMapping(1585, 65197));
			ArabicMapTable.Add(new ArabicMapping(1586, 65199));
			ArabicMapTable.Add(new ArabicMapping(1587, 65201));
			ArabicMapTable.Add(new ArabicMapping(1588, 65205));
			ArabicMapTable.Add(new ArabicMapping(1589, 65209));
			ArabicMapTable.Add(new ArabicMapping(1590, 65213));
			ArabicMapTable.Add(new ArabicMapping(1591, 65217));
			ArabicMapTable.Add(new ArabicMapping(1592, 65221));
			ArabicMapTable.Add(new ArabicMapping(1593, 65225));
			ArabicMapTable.Add(new ArabicMapping(1594, 65229));
			ArabicMapTable.Add(new ArabicMapping(1601, 65233));
			ArabicMapTable.Add(new ArabicMapping(1602, 65237));
			ArabicMapTable.Add(new ArabicMapping(1603, 65241));
			ArabicMapTable.Add(new ArabicMapping(1604, 65245));
			ArabicMapTable.Add(new ArabicMapping(1605, 65249));
			ArabicMapTable.Add(new ArabicMapping(1606, 65253));
			ArabicMapTable.Add(new ArabicMapping(1607, 65257));
			ArabicMapTable.Add(new ArabicMapping(1608, 65261));
			ArabicMapTable.Add(new ArabicMapping(1610, 65265));
			ArabicMapTable.Add(new ArabicMapping(1570, 65153));
			ArabicMapTable.Add(new ArabicMapping(1577, 65171));
			ArabicMapTable.Add(new ArabicMapping(1662, 64342));
			ArabicMapTable.Add(new ArabicMapping(1670, 64378));
			ArabicMapTable.Add(new ArabicMapping(1688, 64394));
			ArabicMapTable.Add(new ArabicMapping(1711, 64402));
			ArabicMapTable.Add(new ArabicMapping(1705, 64398));
		}

		/// <summary>
		/// Does a linear search where the first match wins. For example, Convert(1575) finds the
		/// second entry and returns 65165, while Convert(65) matches nothing and returns 65
		/// unchanged.
		/// </summary>
		internal int Convert(int argFrom)
		{
			foreach (ArabicMapping mapping in ArabicMapTable)
			{
				if (mapping.from == argFrom)
				{
					return mapping.to;
				}
			}
			return argFrom;
		}
	}
	/// <summary>
	/// Pairs a single char with an integer position.
	/// </summary>
	internal class TashkeelLocation
	{
		public char tashkeel;

		public int position;

		public TashkeelLocation(char argTashkeel, int argPosition)
		{
			tashkeel = argTashkeel;
			position = argPosition;
		}
	}
}
